/*
 * Tests Messenger: it delivers by message type to every subscriber in subscription order, and it
 * copes with concurrent subscribes and publishes, including handlers that publish in turn.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Torvevik.Core.Common.PubSub;
using Xunit;

namespace Spotter.Tests.Common
{
    public class MessengerTests
    {
        public class Ping { public int N { get; set; } }
        public class Pong { }

        [Fact]
        public void DeliversByMessageTypeToEverySubscriberInOrder()
        {
            var messenger = new Messenger();
            var seen = new ConcurrentQueue<string>();
            messenger.Subscribe<Ping>(this, m => seen.Enqueue("first " + m.N));
            messenger.Subscribe<Ping>(new object(), m => seen.Enqueue("second " + m.N));
            messenger.Subscribe<Pong>(this, m => seen.Enqueue("pong"));

            messenger.Publish(new Ping { N = 1 });
            messenger.Publish<Pong>();

            // Ping reaches both Ping subscribers in the order they subscribed, and the Pong
            // subscriber sees only Pong.
            Assert.Equal(new[] { "first 1", "second 1", "pong" }, seen);
        }

        [Fact]
        public void PublishAndSubscribeFromManyThreadsAtOnce()
        {
            var messenger = new Messenger();
            var count = 0;
            Parallel.For(0, 200, i =>
            {
                messenger.Subscribe<Pong>(this, m => System.Threading.Interlocked.Increment(ref count));
                // A handler may publish in turn without deadlocking.
                messenger.Subscribe<Ping>(this, m => messenger.Publish<Pong>());
                messenger.Publish(new Ping());
            });
            // The loop's own publishes already bumped count, so it is reset before the measured
            // publish.
            count = 0;
            messenger.Publish(new Ping());
            // All 400 subscriptions share the subscriber `this` and are all kept. So one Ping runs
            // 200 Ping handlers, each publishing a Pong to 200 counting handlers: 200 × 200 =
            // 40000.
            Assert.Equal(200 * 200, count);
        }
    }
}
