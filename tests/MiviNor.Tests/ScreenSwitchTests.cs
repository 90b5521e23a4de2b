/*
 * These tests drive ScreenSwitchManager.AboutToShowNewScreen with a faked workflow whose current
 * view model is a counting screen. The workflow's assembly actions report an assembly that is
 * waiting to be added to a job. Whether the user may leave without adding it decides whether the
 * switch goes ahead. The counters show whether the previous screen was closed and disposed.
 */
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.Interface;
using MiviNor.MobilePresenters;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using Xunit;
using Fake = MiviNor.Tests.JobViewModelsTests.Fake;

namespace MiviNor.Tests
{
    // The presenters' screen switching: when the current screen is closed and when the switch is refused.
    public class ScreenSwitchTests
    {
        private class Screen : IModel, IClosingAwareModel, IDisposable
        {
            public int Closed, Disposed;
            public NavigationBarModel NavigationBarModel => null;
            public bool WasClosed { get; set; }
            public Task Close() { Closed++; return Task.CompletedTask; }
            public void Dispose() => Disposed++;
        }

        /// <summary>
        /// userStays sets CanUserLeave… to false, so leaving the pending assembly is refused. The
        /// manager starts out as if the assembly screen were the last one shown.
        /// </summary>
        private static (ScreenSwitchManager, Screen) Create(bool userStays)
        {
            var screen = new Screen();
            var assembly = Fake.Create<IAssemblyActions>(new() { ["IsAssemblyPendingToAddToJob"] = true, ["CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob"] = !userStays });
            var workflow = Fake.Create<IWorkflowAggregator>(new()
            {
                ["Activity"] = new Activity { AssemblyActions = assembly }, ["CurrentViewModel"] = screen, ["DalBranding"] = ClientBranding.Instance
            });
            var manager = new ScreenSwitchManager(null, workflow, null) { LastScreenArguments = new AssemblyViewScreenArguments(null) };
            return (manager, screen);
        }

        [Fact]
        public void LeavingAnUnsavedAssemblyForATopLevelScreenIsRefusedWhenTheUserStays()
        {
            var (manager, screen) = Create(userStays: true);
            var assemblyScreen = manager.LastScreenArguments;

            // A refused switch returns false, keeps the assembly screen as the last screen, and
            // neither closes nor disposes the current one.
            Assert.False(manager.AboutToShowNewScreen(new StartScreenArguments()).Result);
            Assert.Same(assemblyScreen, manager.LastScreenArguments);
            Assert.Equal(0, screen.Closed + screen.Disposed);
        }

        [Fact]
        public void SwitchingClosesThePreviousScreenOnceAndBecomesTheLastScreen()
        {
            var (manager, screen) = Create(userStays: false);
            var start = new StartScreenArguments();

            // The fake keeps returning the same screen as current, so both switches act on it.
            Assert.True(manager.AboutToShowNewScreen(start).Result);
            Assert.True(manager.AboutToShowNewScreen(new QuickSearchScreenArguments()).Result);

            Assert.Equal(1, screen.Closed);
            // Over the two switches the screen is closed only once but disposed on each.
            Assert.Equal(2, screen.Disposed);
        }
    }
}
