/*
 * Holds one node of a market-list tree: its id, name, default flag, parent id and child lists. The
 * child lists are the same type, so a whole hierarchy nests through Children. Instances come from
 * values, from any IMarketListDto, or empty, and change through Update or through Name's internal
 * setter. Equals includes Children through Extensions.ListEquals, while EqualsExcludingChildren
 * compares only the node's own fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Model.v001 {
	public class MarketListDto : IMarketListDto, IEquatable<MarketListDto> {
		public MarketListIdDto Id { get; private set; }
		/// <summary>
		/// Unlike the other properties, Name has an internal setter, so code in the same assembly
		/// can rename a list without calling Update.
		/// </summary>
		public string Name { get; internal set; }
		public bool IsDefault { get; private set; }
		public MarketListIdDto ParentId { get; private set; }
		public IList<MarketListDto> Children { get; private set; }
		#pragma warning disable 1591

		/// <summary>
		/// Both Id and ParentId start as new MarketListIdDto objects rather than null, and Children
		/// starts as an empty list.
		/// </summary>
		internal MarketListDto() {
			this.Id = new global::Swan.Public.Api.Trading.Model.v001.MarketListIdDto();
			this.Name = default(System.String);
			this.IsDefault = default(System.Boolean);
			this.ParentId = new global::Swan.Public.Api.Trading.Model.v001.MarketListIdDto();
			this.Children = new global::System.Collections.Generic.List<global::Swan.Public.Api.Trading.Model.v001.MarketListDto>();
		}
		internal MarketListDto(IMarketListDto dto)
			: this(dto.Id, dto.Name, dto.IsDefault, dto.ParentId, dto.Children) {
		}
		public MarketListDto(MarketListIdDto id, string name, bool isDefault, MarketListIdDto parentId, IList<MarketListDto> children) {
			this.Id = id;
			this.Name = name;
			this.IsDefault = isDefault;
			this.ParentId = parentId;
			this.Children = children;
		}
		/// <summary>
		/// Replaces every property with the update's values; the Children list reference becomes
		/// shared with the update source.
		/// </summary>
		internal virtual void Update(MarketListDto update) {
			this.Id = update.Id;
			this.Name = update.Name;
			this.IsDefault = update.IsDefault;
			this.ParentId = update.ParentId;
			this.Children = update.Children;
		}

		/// <summary>
		/// Leaves out Children, so two nodes with the same fields but different subtrees count as
		/// equal here.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2225: Operator overloads have named alternates", 
			Justification = "Useful for testing")]
		public bool EqualsExcludingChildren(MarketListDto other) {
			if (ReferenceEquals(null, other)) 
				return false;
			
			if (ReferenceEquals(this, other)) 
				return true;
			
			return Equals(Id, other.Id) && string.Equals(Name, other.Name) && IsDefault == other.IsDefault && Equals(ParentId, other.ParentId);
		}

		public bool Equals(MarketListDto other) {
			if (ReferenceEquals(null, other))
				return false;

			if (ReferenceEquals(this, other)) 
				return true;

			// Adds Children to the node comparison by handing the two lists to
			// Extensions.ListEquals.
			return Equals(Id, other.Id) && string.Equals(Name, other.Name) && IsDefault == other.IsDefault && Equals(ParentId, other.ParentId) && Extensions.ListEquals(Children, other.Children);
		}

		[SuppressMessage("Microsoft.Usage", "CA2225: Operator overloads have named alternates", 
			Justification = "Useful for testing")]
		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) 
				return false;
			
			if (ReferenceEquals(this, obj)) 
				return true;
			
			if (obj.GetType() != GetType()) 
				return false;
			
			return Equals((MarketListDto) obj);
		}
		
		public override int GetHashCode() {
			unchecked {
				int hashCode = (Id != null ? Id.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ IsDefault.GetHashCode();
				hashCode = (hashCode*397) ^ (ParentId != null ? ParentId.GetHashCode() : 0);
				// Hashes only the number of children, not the subtree.
				hashCode = (hashCode*397) ^ (Children != null ? Children.Count : 0);
				return hashCode;
			}
		}
		#pragma warning restore 1591
	}
}
