/*
 * Value key for a trade and order pair. Two keys are equal only when both their TradeId and
 * OrderId are equal, so the key can be used in hashed collections.
 */
using System;

using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.LinkedOrder
{
	internal class LinkedOrderId : IEquatable<LinkedOrderId>
	{
		public LinkedOrderId(InstructionIdentifierDto tradeId, InstructionIdentifierDto orderId)
		{
			TradeId = tradeId;
			OrderId = orderId;
		}

		public InstructionIdentifierDto TradeId { get; private set; }

		public InstructionIdentifierDto OrderId { get; private set; }

		public bool Equals(LinkedOrderId other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Both identifiers must be non-null, because Equals is called on them directly.
			return TradeId.Equals(other.TradeId) && OrderId.Equals(other.OrderId);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// The runtime types must match exactly, so an instance of a derived type never equals
			// a base instance.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((LinkedOrderId)obj);
		}

		public override int GetHashCode()
		{
			// For example, hashes 2 and 5 give 2*397=794, and 794 XOR 5 gives 799. Swapping the
			// two ids usually changes the result.
			return (TradeId.GetHashCode() * 397) ^ OrderId.GetHashCode();
		}
	}
}
