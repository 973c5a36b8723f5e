-- The Lua UI's main script. initUILua runs it once and calls RegisterLuaFiles from the table it
-- returns; each registered script is then run from LuaUI/<name>.lua.
local luascriptmgr = require("luascriptmgrforlua.cs")

local LuaMain = {}

-- Frame ids group by tens under their stage's ELuaFrameType value: 210-219 are the login stage's.
function LuaMain.RegisterLuaFiles()
    luascriptmgr.registerScripts("LuaLoginFrame")
    luascriptmgr.registerScriptsID(210)
end

return LuaMain
