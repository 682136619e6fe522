/*
 * Groups an authentication result, a configuration and account restrictions, whose types come from
 * the v000 model, into one internal response object. Unlike the flat DTOs, Update here does not
 * replace the child references. Instead it asks each child to update itself, so code holding a
 * child keeps seeing current values.
 */
using System;
using Swan.Public.Api.Trading.Model.v000;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Model.v001
{
	internal class AuthenticationResponseDto : IAuthenticationResponseDto, IEquatable<AuthenticationResponseDto>
	{
		public AuthenticationDto Authentication { get; private set; }

		public ConfigurationDto Configuration { get; private set; }

		public AccountRestrictionsDto AccountRestrictions { get; private set; }

		/// <summary>
		/// Creates empty children so Update can be called on a default instance. Instances built by
		/// the other constructors may hold null children, and Update then throws
		/// NullReferenceException.
		/// </summary>
		internal AuthenticationResponseDto()
		{
			Authentication = new AuthenticationDto();
			Configuration = new ConfigurationDto();
			AccountRestrictions = new AccountRestrictionsDto();
		}
		
		internal AuthenticationResponseDto(IAuthenticationResponseDto dto) 
			: this(dto.Authentication, dto.Configuration, dto.AccountRestrictions)
		{}

		public AuthenticationResponseDto(AuthenticationDto authentication, ConfigurationDto configuration, AccountRestrictionsDto accountRestrictions)
		{
			this.Authentication = authentication;
			this.Configuration = configuration;
			this.AccountRestrictions = accountRestrictions;
		}

		internal virtual void Update(AuthenticationResponseDto update)
		{
			this.Authentication.Update(update.Authentication);
			this.Configuration.Update(update.Configuration);
			this.AccountRestrictions.Update(update.AccountRestrictions);
		}

		public bool EqualsExcludingChildren(AuthenticationResponseDto other)
		{
			if (ReferenceEquals(null, other))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			// With no flat members to compare, any two distinct instances count as unequal here,
			// even when their children are equal.
			return false;
		}

		public bool Equals(AuthenticationResponseDto other)
		{
			if (ReferenceEquals(null, other))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			// Static object.Equals treats two nulls as equal and otherwise defers to the child's
			// own Equals override.
			return Equals(Authentication, other.Authentication)
				&& Equals(Configuration, other.Configuration)
				&& Equals(AccountRestrictions, other.AccountRestrictions);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((AuthenticationResponseDto)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = Authentication != null ? Authentication.GetHashCode() : 0;
				hashCode = (hashCode * 397) ^ (Configuration != null ? Configuration.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (AccountRestrictions != null ? AccountRestrictions.GetHashCode() : 0);
				return hashCode;
			}
		}
	}
}
