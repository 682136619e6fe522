namespace Swan.Api.Model
{
    internal enum ApiVersion
    {
        /// <summary>
        /// Only member and value 0, so default(ApiVersion) is v001.
        /// </summary>
        v001
    }
}
