/*
 * Two checks of the Lua UI. First, from the login screen a Lua-built frame shows, and its close
 * event, sent as a Lua event, removes it and leaves the login stage frame. Second, a broken
 * LuaMain.lua makes initUILua log the Lua parser's own error.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Welvavex.Base.UI;
using Xunit;

namespace Welvavex.Tests
{
    public class LuaTests
    {
        [Fact]
        public void LoginShowsTheLuaFrameAndItsCloseButtonClosesIt()
        {
            using (GameRun run = GameRun.ToLogin())
            {
                string screen = run.Do();
                Assert.Contains("LuaLoginFrame(Clone)/Title = \"Lua frame ready\"", screen);

                screen = run.Do("event OnClickClose210 210", "run 5");
                Assert.Contains("sent OnClickClose210 (Lua)", screen);
                Assert.DoesNotContain("Lua frame ready", screen);
                Assert.Contains("eStageLoginFrame", screen);
            }
        }

        [Fact]
        public void BrokenMainScriptLogsTheParsersMessage()
        {
            Application.SetDataRoot(Path.Combine(Path.GetTempPath(), "welvavex-luatest-" + System.Guid.NewGuid().ToString("N")));
            string dir = Path.Combine(Application.streamingAssetsPath, "LuaRoot", "LuaUI");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "LuaMain.lua"), "local LuaMain = {\nfunction LuaMain.RegisterLuaFiles(\nreturn LuaMain\n");
            List<string> errors = new List<string>();
            // Only Error-level messages are collected; the finally block removes the callback so
            // it stops collecting once initUILua has returned or thrown.
            Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Error) errors.Add(text); });
            try
            {
                GUIFrameMgrFactory.GetInstance().initUILua();
            }
            finally
            {
                Application.RegisterLogCallback(null);
            }
            Assert.Contains(errors, e => e.Contains("LuaMain.lua:2:") && e.Contains("near"));
        }
    }
}
