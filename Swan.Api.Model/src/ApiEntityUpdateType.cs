namespace Swan.Api.Model
{
	internal enum ApiEntityUpdateType
	{
		/// <summary>
		/// Add is value 0, so it is the default of this enum.
		/// </summary>
		Add,
		Update,
		Remove
	}
}
