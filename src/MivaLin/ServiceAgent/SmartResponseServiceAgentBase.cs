/*
 * Adapts the generic agent base to responses that carry a header. Status is read from
 * header.status, warning statuses become thrown SmartWarning exceptions, and error payloads become
 * SmartException instances. The status, warning and error overrides are sealed, so derived agents
 * cannot change them. ReportWarning stays virtual, so a derived agent can turn particular warnings
 * into richer exceptions, as AddScannedItemServiceAgent does for linked items.
 */
using System.Net.Http;
using System;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public abstract class SmartResponseServiceAgentBase<TResponseBase> : ServiceAgentBase<TResponseBase> where TResponseBase : BaseResponse
    {
        /// <summary>
        /// Yields null in three cases: a null response, a null header, or any exception while
        /// reading them. For example, a deserialized response without a header gives null instead
        /// of throwing.
        /// </summary>
        protected sealed override ResponseStatus? GenerateStatusFromResponse(TResponseBase response)
        {
            try
            {
                if(response == null || response.header == null)
                {
                    return null;
                }
                return response.header.status;
            }
            catch
            {
                return null;
            }
        }

        protected sealed override bool HandleWarningStatusCode(Action<TResponseBase> successCallback, TResponseBase response)
        {
            // The warning is built from the whole response, and ReportWarning's result is returned
            // unchanged.
            var smartWarning = new SmartWarning(response);
            return ReportWarning(smartWarning, successCallback, response);
        }

        /// <summary>
        /// The default throws the warning, so the success callback is not reached from here.
        /// Overrides that return instead supply the bool that HandleWarningStatusCode passes back.
        /// </summary>
        protected virtual bool ReportWarning(SmartWarning smartWarning, Action<TResponseBase> successCallback, TResponseBase response)
        {
            throw smartWarning;
        }

        /// <summary>
        /// Prefers an exception built from the typed response. If that constructor throws, for
        /// instance on a missing header, it falls back to one generated from the raw HTTP message.
        /// </summary>
        protected sealed override SmartException DeserializeSmartExceptionFromHeaderResponse(HttpResponseMessage httpResponseMessage, TResponseBase response)
        {
            try
            {
                return new SmartException(response);
            }
            catch
            {
                return GenerateSmartExceptionFromResponse(httpResponseMessage);
            }
        }
    }
}
