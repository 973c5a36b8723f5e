/*
 * Declares the lifecycle calls a GUI frame exposes, plus accessors for its integer id, root
 * GameObject, multi-touch flag and asset type.
 */
using UnityEngine;

namespace Welvavex.Base.UI {
public interface GUIFrame {
	void OnInitOnce();
	void OnActive();
	void OnDeactive();
	void OnRelease();
	void OnDestroy();
	void OnUpdate();
	void OnLoadAsset();
	bool OnIsReadyActive();
	int GetID();
	void SetID(int aId);
	bool IsActive();
	GameObject GetRoot();
	void SetRoot(GameObject aGo);
	bool AllowMutiTouch();
	void SetMultiTouch(bool aAllowed);
	void SetAssetType(GUIAssetType.EResoType type);
	GUIAssetType.EResoType GetAssetType();
}
}
