using System.Collections.Generic;

namespace Swan.Api.Model
{
	public class ApiResponseDto<T>
	{
		public string Relation { get; private set; }
		public T Content { get; private set; }	
		public ApiSequenceNumberDto SequenceNumber { get; private set; }
		public List<ApiLinkDto> Links { get; private set; }

		/// <summary>
		/// Content-only response: no relation, sequence (0, 0) and null Links. Readers must allow
		/// for null Links.
		/// </summary>
		internal ApiResponseDto(T content)
			: this(null, content, new ApiSequenceNumberDto(0, 0), null) { }

		internal ApiResponseDto(T content, ApiSequenceNumberDto sequence)
			: this(null, content, sequence, null) { }

		public ApiResponseDto(string relation, T content, ApiSequenceNumberDto sequenceNumber, List<ApiLinkDto> links)
		{
			Relation = relation;
			Content = content;
			SequenceNumber = sequenceNumber;
			Links = links;
		}
	}
}
