/*
 * Tests ReflectionMediator with a factory that records every handler type asked for and hands back
 * a new handler for three request kinds: a plain command, a command with an int result and a query
 * with a string result. Any other type makes the factory throw. The first test checks the results
 * and the exact order of factory calls. The second checks that a handler's exception reaches the
 * caller. The third checks how CommandResultBase's HasErrors follows its Errors list through JSON
 * and ConvertTo.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Common.Validation;
using Xunit;

namespace Spotter.Tests.Common
{
    public class MediatorTests
    {
        /// <summary>
        /// Each request kind matches exactly one closed handler interface in the factory below, so
        /// a wrong dispatch ends in the factory's exception.
        /// </summary>
        public class Rename : ICommand { public string Name { get; set; } }
        public class Count : ICommand<int> { public string Text { get; set; } }
        public class Find : IQuery<string> { public int Id { get; set; } }

        public class RenameHandler : ICommandHandler<Rename>
        {
            public int Calls;
            public CommandResultBase Execute(Rename request)
            {
                Calls++;
                // A null or empty Name gives one ValidationError on "Name", so HasErrors is true.
                // Any other name gives a result with no errors.
                return string.IsNullOrEmpty(request.Name)
                    ? new CommandResultBase { Errors = new List<ValidationError> { new ValidationError("Name", "Name is required", null, null) } }
                    : new CommandResultBase();
            }
        }

        public class CountHandler : ICommandHandler<Count, int>
        {
            public CommandResultBase<int> Execute(Count request)
            {
                // A null Text throws rather than returning errors, which lets the second test
                // check that the exception reaches the caller as is.
                if (request.Text == null)
                {
                    throw new InvalidOperationException("no text");
                }
                // The result is the text length, so "hello" gives 5.
                return new CommandResultBase<int> { Result = request.Text.Length };
            }
        }

        public class FindHandler : IQueryHandler<Find, string>
        {
            /// <summary>
            /// Id 0, the default, gives null. So Find() yields null and Find { Id = 3 } yields
            /// "item 3".
            /// </summary>
            public string Execute(Find request) => request.Id == 0 ? null : "item " + request.Id;
        }

        /// <summary>
        /// Lists the handler types the mediator asks the factory for, in the order asked, so a test
        /// can see how often handlers are made.
        /// </summary>
        private readonly List<Type> asked = new List<Type>();
        private readonly ReflectionMediator mediator;

        public MediatorTests()
        {
            // Each call builds a new handler instance, so nothing is shared between calls.
            mediator = new ReflectionMediator(type =>
            {
                asked.Add(type);
                if (type == typeof(ICommandHandler<Rename>)) return new RenameHandler();
                if (type == typeof(ICommandHandler<Count, int>)) return new CountHandler();
                if (type == typeof(IQueryHandler<Find, string>)) return new FindHandler();
                throw new InvalidOperationException("no handler for " + type);
            });
        }

        [Fact]
        public void DispatchesEachRequestKindToItsClosedHandlerAndAsksForANewHandlerEveryCall()
        {
            // The static type is ICommand, yet the expected factory call is for
            // ICommandHandler<Rename>, so the handler must be picked by the runtime type.
            ICommand rename = new Rename { Name = "a" };
            Assert.False(mediator.Execute(rename).HasErrors);
            Assert.True(mediator.Execute(new Rename()).HasErrors);
            Assert.Equal(5, mediator.Execute(new Count { Text = "hello" }).Result);
            Assert.Equal("item 3", mediator.Request(new Find { Id = 3 }));
            Assert.Null(mediator.Request(new Find()));

            // Five calls give five entries, two of them for Rename, so the handler is asked for
            // again on every call and not kept from an earlier one.
            Assert.Equal(new[] { typeof(ICommandHandler<Rename>), typeof(ICommandHandler<Rename>),
                typeof(ICommandHandler<Count, int>), typeof(IQueryHandler<Find, string>), typeof(IQueryHandler<Find, string>) }, asked);
        }

        [Fact]
        public void AHandlersExceptionReachesTheCallerUnwrapped()
        {
            // Assert.Throws needs the exact type, so a wrapper exception around the handler's
            // InvalidOperationException would fail here.
            var ex = Assert.Throws<InvalidOperationException>(() => mediator.Execute(new Count()));
            Assert.Equal("no text", ex.Message);
        }

        [Fact]
        public void ResultErrorsDecideHasErrorsAlsoAfterAJsonRoundTripAndCarryOverOnConvert()
        {
            var failed = mediator.Execute(new Rename());
            // The untyped failure is read back as CommandResultBase<string>, and HasErrors and the
            // message must survive that round trip.
            var read = JsonConvert.DeserializeObject<CommandResultBase<string>>(JsonConvert.SerializeObject(failed));
            Assert.True(read.HasErrors);
            Assert.Equal("Name is required", read.Errors[0].ErrorMessage);

            // ConvertTo<int> keeps the errors along with their property names.
            var typed = failed.ConvertTo<int>();
            Assert.True(typed.HasErrors);
            Assert.Equal("Name", typed.Errors[0].PropertyName);

            // A new result starts with an Errors list that accepts Add. Adding one error turns
            // HasErrors true, so HasErrors follows the list's current contents.
            var empty = new CommandResultBase();
            Assert.False(empty.HasErrors);
            empty.Errors.Add(new ValidationError("Report", "missing", "", ""));
            Assert.True(empty.HasErrors);
        }
    }
}
