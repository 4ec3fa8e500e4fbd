/*
 * Checks that each debug screen component turns itself off within two frames in this build. Also
 * checks that AppDriverLaunch calls the tracker three seconds after launch for a player who hasn't
 * done the tutorial, but makes no call once the permanent UI is built for a player who has.
 */
using System;
using AppDriver.Android;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DebugAndAdTests : GameTest
    {
        [Fact]
        public void EveryDebugScreenSwitchesItselfOffOutsideADebugBuild()
        {
            Type[] screens = { typeof(DebugBookScene), typeof(DebugFusumaList), typeof(DebugHelpScene), typeof(DebugMemory),
                typeof(DebugNonNGUI), typeof(DebugPurchase), typeof(DebugRoomScene), typeof(DebugTutorial) };
            foreach (Type screen in screens)
            {
                // AddComponent is generic, so reflection closes it over each screen type and adds
                // it to a fresh object named after that type.
                var behaviour = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(screen)
                    .Invoke(new GameObject(screen.Name), null);
                PlayerLoop.RunFrames(2);
                Assert.False(behaviour.enabled, screen.Name);
            }
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void TheAppDriverTrackerIsRequestedThreeSecondsAfterANewPlayersLaunchOnly()
        {
            AppDriverTracker.Calls.Clear();
            Add<AppDriverLaunch>("AppDriverLaunch");
            // Running 2.9 s and then 0.2 s brackets the three-second mark: there are no calls
            // before it and two just after, the second a requestAppDriver call.
            PlayerLoop.RunSeconds(2.9f);
            Assert.Empty(AppDriverTracker.Calls);
            PlayerLoop.RunSeconds(0.2f);
            Assert.Equal(2, AppDriverTracker.Calls.Count);
            Assert.StartsWith("requestAppDriver", AppDriverTracker.Calls[1]);

            // A returning player: the permanent UI, initialized before the 3 s are out, stops the launch call.
            PlayerLoop.Reset();
            AppDriverTracker.Calls.Clear();
            AppDataManager.SetIsCompleteTutorial(true);
            Add<AdBannerObserver>("AdBannerObserver");
            Add<AppDriverLaunch>("AppDriverLaunch");
            PlayerLoop.RunSeconds(1f);
            TitleTests.BuildUIPermanent();
            PlayerLoop.RunSeconds(3f);
            Assert.Empty(PlayerLoop.exceptions);
            Assert.Empty(AppDriverTracker.Calls);
        }
    }
}
