-- The login stage's Lua frame (id 210): loads its prefab, sets its title label and answers its
-- close button, whose LuaBtnMonoHandler sends "OnClickClose210".
local reslib = require("reslibforlua.cs")
local gameobjectlib = require("gameobjectforlua.cs")
local uilabellib = require("uilabelforlua.cs")
local eventmgr = require("eventmgrforlua.cs")
local guiframemgr = require("guiframemgrlibforlua.cs")

local FRAME_ID = 210

local LuaLoginFrame = {}

-- Run once when the script is registered: binds the frame's event names to the functions below.
function LuaLoginFrame.LuaLoginFrame()
    eventmgr.registerEvent("LoadPrefab" .. FRAME_ID, "LoadPrefab")
    eventmgr.registerEvent("OnLoadFinished" .. FRAME_ID, "OnLoadFinished")
    eventmgr.registerEvent("OnClickClose" .. FRAME_ID, "OnClickClose")
end

function LuaLoginFrame.LoadPrefab()
    reslib.loadPrefab("UI/Prefab/LuaUI/LuaLoginFrame.prefab", FRAME_ID)
end

function LuaLoginFrame.OnLoadFinished()
    local title = gameobjectlib.find("Title", FRAME_ID)
    uilabellib.setUILabelText(title, "Lua frame ready")
end

function LuaLoginFrame.OnClickClose()
    guiframemgr.deActive(FRAME_ID)
end

return LuaLoginFrame
