/*
 * Carries the result of creating a market list, made up of the new list's id object and its name.
 * It can be built empty, from values or from any IMarketListCreationResponseDto, and Update is the
 * only later mutator. The class has no list members, so both equality methods compare the same two
 * properties.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Model.v001 {
	public class MarketListCreationResponseDto : IMarketListCreationResponseDto, IEquatable<MarketListCreationResponseDto> {
		public MarketListIdDto Id { get; private set; }
		public string Name { get; private set; }
		#pragma warning disable 1591

		/// <summary>
		/// Starts with a fresh MarketListIdDto rather than null, so Id can be read right away.
		/// </summary>
		internal MarketListCreationResponseDto() {
			this.Id = new global::Swan.Public.Api.Trading.Model.v001.MarketListIdDto();
			this.Name = default(System.String);
		}
		internal MarketListCreationResponseDto(IMarketListCreationResponseDto dto)
			: this(dto.Id, dto.Name) {
		}
		public MarketListCreationResponseDto(MarketListIdDto id, string name) {
			this.Id = id;
			this.Name = name;
		}
		internal virtual void Update(MarketListCreationResponseDto update) {
			this.Id = update.Id;
			this.Name = update.Name;
		}

		/// <summary>
		/// Same result as Equals, because Id and Name are the only properties.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2225: Operator overloads have named alternates", 
			Justification = "Useful for testing")]
		public bool EqualsExcludingChildren(MarketListCreationResponseDto other) {
			if (ReferenceEquals(null, other)) 
				return false;
			
			if (ReferenceEquals(this, other)) 
				return true;
			
			// Id is compared with the static object.Equals, which treats two nulls as equal and
			// otherwise calls the id's own Equals.
			return Equals(Id, other.Id) && string.Equals(Name, other.Name);
		}

		public bool Equals(MarketListCreationResponseDto other) {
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
			
			return Equals((MarketListCreationResponseDto) obj);
		}
		
		public override int GetHashCode() {
			unchecked {
				// A null Id contributes 0, and Name is then folded in with the 397 multiplier.
				int hashCode = (Id != null ? Id.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
				return hashCode;
			}
		}
		#pragma warning restore 1591
	}
}
