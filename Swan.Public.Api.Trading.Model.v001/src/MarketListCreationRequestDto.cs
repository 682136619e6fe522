/*
 * Carries a request to create a named market list from a list of market ids. Instances are built
 * from values, from any IMarketListCreationRequestDto, or empty, and can be changed later only
 * through Update. Equals compares the name and the ids, while EqualsExcludingChildren compares the
 * name alone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Model.v001 {
	public class MarketListCreationRequestDto : IMarketListCreationRequestDto, IEquatable<MarketListCreationRequestDto> {
		public string Name { get; private set; }
		public IList<int> MarketIds { get; private set; }
		#pragma warning disable 1591

		/// <summary>
		/// The empty instance has a null name and a fresh, empty id list.
		/// </summary>
		internal MarketListCreationRequestDto() {
			this.Name = default(System.String);
			this.MarketIds = new global::System.Collections.Generic.List<System.Int32>();
		}
		internal MarketListCreationRequestDto(IMarketListCreationRequestDto dto)
			: this(dto.Name, dto.MarketIds) {
		}
		public MarketListCreationRequestDto(string name, IList<int> marketIds) {
			this.Name = name;
			// Stores the caller's list reference without copying it.
			this.MarketIds = marketIds;
		}
		internal virtual void Update(MarketListCreationRequestDto update) {
			this.Name = update.Name;
			this.MarketIds = update.MarketIds;
		}

		/// <summary>
		/// Compares only Name, so two requests with different market ids are still equal here.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2225: Operator overloads have named alternates", 
			Justification = "Useful for testing")]
		public bool EqualsExcludingChildren(MarketListCreationRequestDto other) {
			if (ReferenceEquals(null, other)) 
				return false;
			
			if (ReferenceEquals(this, other)) 
				return true;
			
			return string.Equals(Name, other.Name);
		}

		public bool Equals(MarketListCreationRequestDto other) {
			if (ReferenceEquals(null, other))
				return false;

			if (ReferenceEquals(this, other)) 
				return true;

			// Passes the id lists to Extensions.ListEquals after the name check.
			return string.Equals(Name, other.Name) && Extensions.ListEquals(MarketIds, other.MarketIds);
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
			
			return Equals((MarketListCreationRequestDto) obj);
		}
		
		public override int GetHashCode() {
			unchecked {
				int hashCode = (Name != null ? Name.GetHashCode() : 0);
				// Hashes only the number of ids, which lists equal under ListEquals share.
				hashCode = (hashCode*397) ^ (MarketIds != null ? MarketIds.Count : 0);
				return hashCode;
			}
		}
		#pragma warning restore 1591
	}
}
