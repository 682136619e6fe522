using System;

namespace Swan.Api.Model
{
	public class ApiLinkDto
	{
		public string Relation { get; private set; }
		public Uri Link { get; private set; }
		public bool Deprecated { get; private set; }
		
		/// <summary>
		/// Internal shortcut for links that are never marked deprecated.
		/// </summary>
		internal ApiLinkDto(string relation, Uri link)
			: this(relation, link, false) { }
		
		public ApiLinkDto(string relation, Uri link, bool deprecated)
		{
			Relation = relation;
			Link = link;
			Deprecated = deprecated;
		}
	}
}
