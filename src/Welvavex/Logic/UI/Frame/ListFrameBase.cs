/*
 * Serves as the base for scrolling list frames. Subclasses set the prefab and anchor paths, and
 * then OnLoadAsset loads the frame prefab and the lister prefab asynchronously. OnIsReadyActive
 * reports ready only when both are present, and then wires the lister's anchor, grid, draggable
 * camera and viewport to the frame root and the default UI camera. OnActive aligns the lister's
 * depth and shifts its view camera, and AddItem adds grid-content nodes under the grid. Both asset
 * references are AddRef'd on load and released in OnRelease.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	//base list frame
	//need lister widget support
	//need content item support
	public class ListFrameBase 	: GUIFrameDefaultImpl
	{
		/// <summary>
		/// These paths must be set before OnLoadAsset runs, because the loads read them there.
		/// </summary>
		public string framePrefabFile	= string.Empty;
		public string listerPrefabFile	= string.Empty;
		/// <summary>
		/// Copied into each added item's dummyPrefabFile.
		/// </summary>
		public string dummyPrefabFile	= string.Empty;	
		/// <summary>
		/// Paths under the frame root whose transforms become the viewport's top-left and
		/// bottom-right corners.
		/// </summary>
		public string topLeftGoPath 	= string.Empty;
		public string bottomRightGoPath	= string.Empty;

		GameObject dummyPrefabGo			= null;
		GameObject listerPrefabGo			= null;
		AssetRef listPrefabAssetRef			= null;
		AssetRef framePrefabAssetRef		= null;
		UIDraggableCamera draggableCameraGo	= null;
		protected UIGrid gridGo				= null;

		public ListFrameBase(int id)	: base(id)
		{
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			
			IResFact.Inst().LoadAssetAsync(framePrefabFile, this,"OnLoadFrameFinished",true);
			IResFact.Inst().LoadAssetAsync(listerPrefabFile,this,"OnLoadListerFinished",true);
		}

		public override bool OnIsReadyActive()
		{
			// True only after both async loads have finished; InitListerGo is run on each call
			// that returns true.
			if( null != GetRoot() && null != listerPrefabGo)
			{
				InitListerGo();
				return true;
			}
			return false;
		}

		public override void OnActive()
		{
			base.OnActive();
			ReSetListerGoPos();
			CenterListerCamera();
		}

		public override void OnRelease()
		{
			base.OnRelease();
			if( null != listerPrefabGo)
			{
				Object.Destroy(listerPrefabGo);
			}
			if( null != listPrefabAssetRef)
			{
				listPrefabAssetRef.Release();
				listPrefabAssetRef = null;
			}
			if( null != framePrefabAssetRef)
			{
				framePrefabAssetRef.Release();
				framePrefabAssetRef = null;
			}
		}

		//////////////////////////////////////////////////////////////////
		//Add item to list
		public virtual void AddItem(string itemPrefabFile,GridContentUserData data,UIGridContent.RefreshContentCallback callbackfunction,bool isWaiting = false)
		{
			// Needs InitListerGo to have run first, since gridGo and draggableCameraGo come from
			// it.
			GameObject go = new GameObject("ItemNode");
			go.transform.parent = gridGo.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;

			UIGridContent item = (UIGridContent)go.AddComponent(typeof(UIGridContent));
			item.realPrefabFile = itemPrefabFile;
			item.dummyPrefabFile = dummyPrefabFile;
			item.draggableCamera = draggableCameraGo;
			item.refeshCallback = callbackfunction;
			item.userData = data;
			// isWaiting is stored as the item's display flag.
			item.display = isWaiting;
		}

		//////////////////////////////////////////////////////////////////////
		//reset widget position
		protected void ReSetListerGoPos()
		{
			Vector3 pos				= listerPrefabGo.transform.position;
			// Only z is taken from the frame root, so the lister keeps its own x and y.
			pos.z					= GetRoot().transform.position.z;
			listerPrefabGo.transform.position	= pos;
		}

		protected void ReSetListerGo()
		{
			RemoveListerGo();
			// Reloads the lister synchronously and goes through the same load callback so the same
			// fields are set, then re-wires and realigns it.
			OnLoadListerFinished(string.Empty,IResFact.Inst().LoadAssetImmediately(listerPrefabFile,true));
			InitListerGo();
			ReSetListerGoPos();
		}

		protected void RemoveListerGo()
		{
			Object.DestroyImmediate(listerPrefabGo);
		}

		protected void InitListerGo()
		{
			// Components are searched anywhere under the lister, and the first match of each type
			// is used.
			UIAnchor anchor		= listerPrefabGo.transform.GetComponentInChildren( System.Type.GetType("UIAnchor")) as UIAnchor;
			Camera cam			= GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
			anchor.uiCamera		= cam;

			gridGo				= anchor.GetComponentInChildren(System.Type.GetType("UIGrid")) as UIGrid;

			draggableCameraGo = listerPrefabGo.transform.GetComponentInChildren(System.Type.GetType("UIDraggableCamera")) as UIDraggableCamera;
			UIViewport viewport				= listerPrefabGo.transform.GetComponentInChildren(System.Type.GetType("UIViewport")) as UIViewport;
			viewport.sourceCamera			= cam;
			viewport.topLeft				= GetRoot().transform.FindChild(topLeftGoPath);
			viewport.bottomRight			= GetRoot().transform.FindChild(bottomRightGoPath);

			Camera c	= viewport.gameObject.GetComponent("Camera") as Camera;
			// Depth 1 makes Unity draw this camera after cameras with lower depth.
			c.depth		= 1;
		}

		////////////////////////////////////////////////////////////////
		public void CenterListerCamera()
		{
			UIGrid grid			= listerPrefabGo.transform.Find("Anchor/Offset").GetComponent("UIGrid") as UIGrid;
			grid.transform.localScale = new Vector3(assetResoType.resolutionScale.x, assetResoType.resolutionScale.y, 1);

			//set grid's scale by resolution scale ,when use pixel prefab
			Transform t	= listerPrefabGo.transform.Find("Anchor/View Camera");
			UIViewport vewPort	= t.gameObject.GetComponent("UIViewport") as UIViewport;

			t.transform.localPosition = grid.transform.localPosition;
			Vector3 pos	= t.transform.localPosition;

			// The view camera is shifted by half the width of 3 cells; for example, with cellWidth
			// 200 and x scale 1, the offset is 3*200/2 = 300.
			int itemCnt	= 4;
			float offSetX	= (itemCnt-1) * grid.cellWidth/2;
			offSetX			= offSetX * grid.transform.localScale.x;
			pos.x		+= offSetX;
			t.transform.localPosition = pos;
		}

		//////////////////////////////////////////////////////////////
		protected void OnLoadFrameFinished(string name,AssetRef ar)
		{
			framePrefabAssetRef		= ar;
			// AddRef keeps the asset alive until OnRelease releases it.
			framePrefabAssetRef.AddRef();
			
			GameObject frameGo		= InstantiateFrame(ar.Asset);
			SetRoot(frameGo);
		}

		protected void OnLoadListerFinished(string name,AssetRef ar)
		{
			listPrefabAssetRef		= ar;
			listPrefabAssetRef.AddRef();
			GameObject go			= Object.Instantiate(ar.Asset) as GameObject;
			listerPrefabGo			= go;
		}

		protected void OnLoadDummyFinished(string name,AssetRef ar)
		{
			GameObject go			= Object.Instantiate(ar.Asset) as GameObject;
			dummyPrefabGo			= go;
		}
	}

}
