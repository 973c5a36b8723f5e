/*
 * Static anchors whose named children CameraAnimMgr.Play attaches the camera to; assign both
 * before playing.
 */
using UnityEngine;

/// <summary>
/// CameraAnimMgr 播放时使用的相机动画根节点
/// </summary>
public class CameraAnimRoots
{
    private static GameObject commonRoot = null;
    private static GameObject skillRoot = null;
    public static GameObject CommonRoot { get { return commonRoot; } set { commonRoot = value; } }
    public static GameObject SkillRoot { get { return skillRoot; } set { skillRoot = value; } }
}
