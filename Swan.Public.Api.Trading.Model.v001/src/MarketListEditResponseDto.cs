/*
 * Carries the result of editing a market list, made up of the list's id object and its name. It
 * can be built empty, from values or from any IMarketListEditResponseDto, and changed only through
 * Update. The class has no list members, so both equality methods compare the same two properties.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Model.v001 {
	public class MarketListEditResponseDto : IMarketListEditResponseDto, IEquatable<MarketListEditResponseDto> {
		public MarketListIdDto Id { get; private set; }
		public string Name { get; private set; }
		#pragma warning disable 1591

		/// <summary>
		/// Starts with a fresh MarketListIdDto and a null name.
		/// </summary>
		internal MarketListEditResponseDto() {
			this.Id = new global::Swan.Public.Api.Trading.Model.v001.MarketListIdDto();
			this.Name = default(System.String);
		}
		internal MarketListEditResponseDto(IMarketListEditResponseDto dto)
			: this(dto.Id, dto.Name) {
		}
		public MarketListEditResponseDto(MarketListIdDto id, string name) {
			this.Id = id;
			this.Name = name;
		}
		internal virtual void Update(MarketListEditResponseDto update) {
			this.Id = update.Id;
			this.Name = update.Name;
		}

		/// <summary>
		/// Gives the same result as Equals, because neither property is a child collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2225: Operator overloads have named alternates", 
			Justification = "Useful for testing")]
		public bool EqualsExcludingChildren(MarketListEditResponseDto other) {
			if (ReferenceEquals(null, other)) 
				return false;
			
			if (ReferenceEquals(this, other)) 
				return true;
			
			return Equals(Id, other.Id) && string.Equals(Name, other.Name);
		}

		public bool Equals(MarketListEditResponseDto other) {
			if (ReferenceEquals(null, other))
				return false;

			if (ReferenceEquals(this, other)) 
				return true;

			return Equals(Id, other.Id) && string.Equals(Name, other.Name);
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
			
			return Equals((MarketListEditResponseDto) obj);
		}
		
		public override int GetHashCode() {
			unchecked {
				// A null Id or a null Name each contribute 0 at their step of the 397
				// multiply-and-XOR scheme.
				int hashCode = (Id != null ? Id.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
				return hashCode;
			}
		}
		#pragma warning restore 1591
	}
}
