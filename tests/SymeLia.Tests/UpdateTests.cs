/*
 * Tests the updater's scheduling and forced-update rules without an update server, by writing the
 * cached server answer and the stored next-check date directly. The constructor gives the machine
 * a fixed id, since stored dates are encrypted with it. Dispose resets the date, the update
 * environment, the cache and the id, so no test leaves static state for another.
 */
using System;
using System.Reflection;
using LANLAVAN.Language;
using LANLAVAN.Melretro.EncryptionDecryption;
using LANLAVAN.Net;
using SymeLia.CConnect;
using SymeLia.Common.Update;
using SymeLia.Update;
using OnlineUpdate = SymeLia.Update.OnlineUpdate;
using SymeLia.WebApi.Model;
using Xunit;

namespace SymeLia.Tests
{
    // SymeLia.Update: the auto run's markers and the rules under it. No update server here.
    public class UpdateTests : IDisposable
    {
        /// <summary>
        /// This is the private static field where UploadActiveLogic keeps the server's version
        /// answer, and setting it lets a test choose what the server said.
        /// </summary>
        private static readonly FieldInfo s_serverInfo = typeof(UploadActiveLogic).GetField("_ClientVersionInfo", BindingFlags.NonPublic | BindingFlags.Static);

        // WMI gives no machine id under Mono; the stored dates are encrypted with it.
        public UpdateTests() { LocalMachineInfo.UserPCId = "UPDTEST-PCID"; }

        public void Dispose()
        {
            UserConfigHelper.SetValue(AuthInfoKeyConstant.nextUpdateDate, "");
            ComConnectBase.ClearEnv4Update();
            s_serverInfo.SetValue(null, null);
            LocalMachineInfo.UserPCId = string.Empty;
        }

        private static object Call(OnlineUpdate update, string method) =>
            typeof(OnlineUpdate).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(update, null);

        /// <summary>
        /// Decrypts the stored next-check date and parses it with String2Date, which throws if the
        /// text is not in its date format.
        /// </summary>
        private static DateTime StoredDate() =>
            KDatetime.String2Date(AuthInfo.DecryptDES4Config(AuthInfoKeyConstant.nextUpdateDate));

        [Fact]
        public void Auto_ClearsThenWritesTheMarks()
        {
            Call(new OnlineUpdate(), "ChangeNextUpdateDate"); // next check not due: the server is not asked
            s_serverInfo.SetValue(null, new ClientVersionInfo { ClientVersion = "2.4.999.2024", IsForceUdpate = true });
            // A leftover force mark is written first, so the asserts show that the auto run clears
            // it before writing its own.
            UpdateManager.Writer(KEnvironment.IsForceUpdateMark, "stale");

            var main = typeof(SymeLia.Update.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // Main is private and static, and with the auto argument it runs the scheduled update
            // and returns 0.
            Assert.Equal(0, main.Invoke(null, new object[] { new[] { "auto" } }));

            Assert.Equal("true", UpdateManager.Read(KEnvironment.UpdateShowUpdateTipsIconMark));
            // offline the OfflineUpdate check never forces
            Assert.Equal(LocalMachine.IsConnected() ? "true" : "", UpdateManager.Read(KEnvironment.IsForceUpdateMark));
        }

        [Fact]
        public void UpdateCycle_FollowsTheStoredDate()
        {
            var update = new OnlineUpdate();
            UserConfigHelper.SetValue(AuthInfoKeyConstant.nextUpdateDate, "");
            Assert.True((bool)Call(update, "IsUpdateCycle"));

            Call(update, "ChangeNextUpdateDate");
            // A fresh check moves the next one 31 days from today, so a second IsUpdateCycle is
            // false.
            Assert.Equal(DateTime.Today.AddDays(31), StoredDate());
            Assert.False((bool)Call(update, "IsUpdateCycle"));

            string yesterday = DateTime.Today.AddDays(-1).ToString(KDatetime.DBDateFormat);
            // The date is encrypted with this machine's id, as the stored value must be to be read
            // back, and a past date makes the check due.
            UserConfigHelper.SetValue(AuthInfoKeyConstant.nextUpdateDate, DESHeper.EncryptDES(yesterday, LocalMachine.UserPCId()));
            Assert.True((bool)Call(update, "IsUpdateCycle"));

            // not decryptable with this machine's id: check now, next time tomorrow
            UserConfigHelper.SetValue(AuthInfoKeyConstant.nextUpdateDate, "not-des");
            Assert.True((bool)Call(update, "IsUpdateCycle"));
            Assert.Equal(DateTime.Today.AddDays(1), StoredDate());
        }

        [Fact]
        public void ForceUpdate_NotWhenServerNamesThisVersion()
        {
            s_serverInfo.SetValue(null, new ClientVersionInfo { ClientVersion = KEnvironment.GetSymeLiaVersion(), IsForceUdpate = true });
            Assert.False(new OnlineUpdate().IsForceUpdate());
        }
    }
}
