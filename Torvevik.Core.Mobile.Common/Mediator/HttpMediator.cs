/*
 * Sends commands, queries and file uploads to the API through ApiService's Post and PostFile,
 * choosing the endpoint from an action word and the request's runtime type name. Success callbacks
 * are wrapped so callers get the typed Result instead of the CommandResultBase envelope.
 * ResponseIsValid overrides the base hook: it reads a reply as CommandResultBase, and when that
 * reports errors it joins them into one alert and returns false.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Common.Features.Caching;
using Torvevik.Core.Mobile.Common.Network;
using Newtonsoft.Json;
using Torvevik.Core.Mobile.Common.Logger;

namespace Torvevik.Core.Mobile.Common.Mediator
{
    public class HttpMediator : ApiService, IHttpMediator
    {
        private IAlertView alertView;

        public HttpMediator(
            string apiUrl,
            IReachability reachability,
            IAlertView alertView,
            IMediator mediator,
            ILogger logger
            )
            : base(apiUrl, reachability, alertView, mediator, logger)
        {
            this.alertView = alertView;
        }

        public async Task Execute(ICommand commandRequest, Action successAction = null)
        {
            // With no callback, Post receives null; otherwise the result is discarded and the
            // parameterless action is run.
            Action<CommandResultBase> onSuccess = null;
            if (successAction != null)
            {
                onSuccess = commandValidationResult => successAction.Invoke();
            }

            await Post(GetEndpoint("execute", commandRequest), commandRequest, onSuccess);
        }

        public async Task Execute<TResult>(ICommand<TResult> commandRequest, Action<TResult> successAction = null)
        {
            // The wrapper is always passed, and it checks for a null callback itself.
            await Post(GetEndpoint("execute", commandRequest), commandRequest, (CommandResultBase<TResult> commandValidationResult) =>
            {
                if (successAction != null)
                {
                    successAction.Invoke(commandValidationResult.Result);
                }
            });
        }

        public async Task Request<TResult>(IQuery<TResult> queryRequest, Action<TResult> successAction = null, CacheRetrievalOption cacheOption = CacheRetrievalOption.Never, TimeSpan? cacheDuration = null)
        {
            // The cache option and duration pass through unchanged; the Never default means no
            // cached result is offered in place of a network call.
            await Post(GetEndpoint("request", queryRequest), queryRequest, successAction, cacheOption, cacheDuration);
        }

        public async Task Upload<TResult>(ICommand<TResult> commandRequest, byte[] file, string fileName, Action<TResult> successAction = null)
        {
            await PostFile(GetEndpoint("upload", commandRequest), commandRequest, file, fileName, (CommandResultBase<TResult> commandValidationResult) =>
            {
                if (successAction != null)
                {
                    successAction.Invoke(commandValidationResult.Result);
                }
            });
        }

        /// <summary>
        /// Example: a SaveNoteCommand gives "execute/SaveNoteCommand". Only the short type name is
        /// used, so same-named types in different namespaces share an endpoint.
        /// </summary>
        private string GetEndpoint(string resource, object data)
        {
            return resource + "/" + data.GetType().Name;
        }

        public override bool ResponseIsValid(string resultString)
        {
            CommandResultBase commandResultBase;
            // SupportMultipleContent lets the reader take the first JSON value without failing on
            // content after it.
            using (
                var stringReader = new StringReader(resultString)
                )
            using (
                var jsonReader = new JsonTextReader(stringReader)
                {
                    SupportMultipleContent = true
                }
                )
            {
                commandResultBase = new JsonSerializer().Deserialize<CommandResultBase>(jsonReader);
            }

            // A reply that deserialises to null, or one without errors, counts as valid.
            if (commandResultBase != null && commandResultBase.HasErrors)
            {
                OnValidationError(commandResultBase);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Virtual so a subclass can replace the alert. Example: errors "Name required" and "Date
        /// invalid" give the header line followed by two bulleted lines.
        /// </summary>
        public virtual void OnValidationError(CommandResultBase commandResultBase)
        {
            var message = "The following errors have occurred. Please fix them and try again: ";
            foreach (var error in commandResultBase.Errors)
            {
                message += "\n" + "• " + error.ErrorMessage;
            }

            alertView.ShowError(message, "OK");
        }
    }
}
