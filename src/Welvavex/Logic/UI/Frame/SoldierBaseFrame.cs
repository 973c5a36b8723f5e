/// 面板： 兵详情 基类
	
	using UnityEngine;
	using Welvavex.Base.UI;
    using Welvavex.Logic.UData;
	
	namespace Welvavex.Logic.UI.Frame
	{
		/// <summary>
		/// Card detail panel that loads NewCardDetails.prefab and hands every other step to
		/// RoleAttribBaseFrame unchanged.
		/// </summary>
		public class	SoldierBaseFrame	: RoleAttribBaseFrame
		{
			public SoldierBaseFrame (int id) : base (id)
			{
				
			}
			
			public override void OnInitOnce ()
			{
				base.OnInitOnce ();
				
			}
			public override void	OnActive ()
			{
				base.OnActive ();
                
			}
			
			public override void	OnDeactive	()
			{
                base.OnDeactive();
			}

			/// <summary>
			/// LoadAssetAsync Creat Panel
			/// </summary>
			public override void	OnLoadAsset	()
			{
				base.OnLoadAsset ();
				// The loader calls back by the name given as a string, so the method below must
				// keep the name OnLoadFinished.
				Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/NewCardDetails.prefab", this, "OnLoadFinished", true);
			}
			
		    protected void	OnLoadFinished	(string name, Welvavex.Base.Res.AssetRef asset)
			{
				base.OnLoadFinished (name, asset);
			}
			
			public override void	updataUI_property	()
			{
				base.updataUI_property ();
			}
			
		}
}
