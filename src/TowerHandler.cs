/*
 * Sends a formation change (card id and position) through the shared socket client while the
 * screen is blocked. On an OK reply it unblocks the screen and stores the returned formation in
 * local user data. Any other code is dispatched as a Nethint game event, and only the OK branch
 * unblocks the screen here.
 */
using System;
using Welvavex.Logic.UData;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UI;
using SimpleJson;
using Welvavex.Base.Event;

/// <summary>
/// 闯塔发起协议类
/// </summary>
public class TowerHandler
{
    static Action<JsonObject> fun;

    /// <summary>
    /// 调整阵型
    /// </summary>
    /// <param name="selected"></param>
    public static void SetTowerForm(int selected, int pos)
    {
        UIUtil.BlockScreenForWaiting(true);
        CTSsetTowerForm fpCts = new CTSsetTowerForm();
        fpCts.CardID = selected;
        fpCts.FormPosition = pos;

        SocketClient.ShareInstance().SendMsg(fpCts, (sData) =>
        {
            // 数据解析
            STCsetTowerForm towerSetStoc = new STCsetTowerForm();
            towerSetStoc.Parse(sData);
            if (towerSetStoc.code == ErrorCode.OK)
            {
                UIUtil.BlockScreenForWaiting(false);
                LocalUserData.GetInstance().UpdateTowerForm(towerSetStoc.TowerForm);
            }
            else
            {
                EventSystem.Instance().DispatchEvent(GameEvent.Nethint, towerSetStoc.code);
            }
        });
    }
}
