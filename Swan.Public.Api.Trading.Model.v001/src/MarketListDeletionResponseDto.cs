/*
 * Carries the result of deleting a market list, which is just the id of the list that was removed.
 * It can be built empty, from a value or from any IMarketListDeletionResponseDto, and changed only
 * by Update. Both equality methods compare only that id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Model.v001 {
	public class MarketListDeletionResponseDto : IMarketListDeletionResponseDto, IEquatable<MarketListDeletionResponseDto> {
		public MarketListIdDto Id { get; private set; }
		#pragma warning disable 1591

		/// <summary>
		/// Starts with a fresh MarketListIdDto, so the id is never null on an empty instance.
		/// </summary>
		internal MarketListDeletionResponseDto() {
			this.Id = new global::Swan.Public.Api.Trading.Model.v001.MarketListIdDto();
		}
		internal MarketListDeletionResponseDto(IMarketListDeletionResponseDto dto)
			: this(dto.Id) {
		}
		public MarketListDeletionResponseDto(MarketListIdDto id) {
			this.Id = id;
		}
		internal virtual void Update(MarketListDeletionResponseDto update) {
			this.Id = update.Id;
		}

		/// <summary>
		/// Gives the same answer as Equals, because Id is the only property.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2225: Operator overloads have named alternates", 
			Justification = "Useful for testing")]
		public bool EqualsExcludingChildren(MarketListDeletionResponseDto other) {
			if (ReferenceEquals(null, other)) 
				return false;
			
			if (ReferenceEquals(this, other)) 
				return true;
			
			return Equals(Id, other.Id);
		}

		public bool Equals(MarketListDeletionResponseDto other) {
			if (ReferenceEquals(null, other))
				return false;

			if (ReferenceEquals(this, other)) 
				return true;

			return Equals(Id, other.Id);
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
			
			return Equals((MarketListDeletionResponseDto) obj);
		}
		
		public override int GetHashCode() {
			unchecked {
				// The hash is the id's own hash, or 0 when Id is null.
				int hashCode = (Id != null ? Id.GetHashCode() : 0);
				return hashCode;
			}
		}
		#pragma warning restore 1591
	}
}
