using System.Collections.Generic;

namespace Swan.Api.Model
{
    /// <summary>
    /// Same shape as ApiModelStateErrorMessageDto but uses interface types, and is internal.
    /// </summary>
    class BadRequestResponseDto
    {
        public BadRequestResponseDto(string message, IDictionary<string, IList<string>> modelState)
        {   
            this.Message = message;
            this.ModelState = modelState;
        }

        public string Message { get;private set; }
        public IDictionary<string, IList<string>> ModelState { get;private set; }
    }
}
