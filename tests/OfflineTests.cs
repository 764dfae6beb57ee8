/*
 * Checks the offline reward paid on restart. The saved last-play time is moved back, and the
 * restarted game offers coins for the gap, capped, with a double reward paid only after a rewarded
 * ad. A network time server that answers 500, or one that can't be reached, still gives a reward
 * based on the local clock.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Qarth;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class OfflineTests : GameTest
    {
        /// <summary>
        /// Moves the saved last-play time, in Unix seconds, back by the given gap, then saves and
        /// starts again on the same save.
        /// </summary>
        private static void RestartAfter(long seconds)
        {
            Data.lastPlayTimeString = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - seconds).ToString();
            Restart();
        }

        [Fact]
        public void OfflineRewardIsPaidOnClaim()
        {
            StartGame();
            Assert.False(IsOpen(UIID.OfflinePanel));
            RestartAfter(100);

            // 100 seconds give about 1K. The optional .01 and the 1000 to 1010 range allow for the
            // extra second or so of frames run before the reward is read.
            Assert.Matches(@"^\+1(\.01)?K$", TextAt("OfflinePanel/m_RewardText"));
            Tap("OfflinePanel/m_GetReward");

            Assert.InRange(int.Parse(Data.GetCoins().ToString()), 1000, 1010);
            Assert.False(IsOpen(UIID.OfflinePanel));
        }

        [Fact]
        public void RewardIsCappedAndDoublePaysAfterARewardedAd()
        {
            StartGame();
            RestartAfter(600);
            // At the rate above, 600 seconds would give about 6000, but the reward shows 1.8K, so
            // it is capped. The double shows twice that.
            Assert.Equal("+1.8K", TextAt("OfflinePanel/m_RewardText"));
            Assert.Equal("+3.6K", TextAt("OfflinePanel/m_DoubleRewardText"));

            // Without the reward, the double button pays nothing and the panel stays open.
            AdsMgr.S.adRewarded = false;
            Tap("OfflinePanel/m_DoubleReward");
            Assert.Equal("0", Data.GetCoins().ToString());
            Assert.True(IsOpen(UIID.OfflinePanel));

            AdsMgr.S.adRewarded = true;
            Tap("OfflinePanel/m_DoubleReward");
            Assert.Equal("3600", Data.GetCoins().ToString());
            Assert.False(IsOpen(UIID.OfflinePanel));
        }

        [Fact]
        public void NetworkTimeFailuresGiveNullAndLocalTime()
        {
            // Binding to port 0 picks a free loopback port, and stopping the probe frees it for
            // the HTTP server.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(url);
                server.Start();
                // Answers every request with status 500 and a short body, until the test ends.
                Task.Run(async () =>
                {
                    while (true)
                    {
                        HttpListenerContext c = await server.GetContextAsync();
                        c.Response.StatusCode = 500;
                        c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("0=1"));
                        c.Response.Close();
                    }
                });
                StartGame();
                // One server returns errors and port 1 has no server. Both still give the capped
                // 1.8K from the backdated local time.
                foreach (string failing in new[] { url, "http://127.0.0.1:1/" })
                {
                    Environment.SetEnvironmentVariable("NETWORK_TIME_URL", failing);
                    RestartAfter(600);
                    Assert.Equal("+1.8K", TextAt("OfflinePanel/m_RewardText"));
                }
            }
        }
    }
}
