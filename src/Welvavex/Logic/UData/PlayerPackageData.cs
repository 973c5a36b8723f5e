/*
 * Keeps the client's copy of the player's bags as one lazily created shared instance: equipment
 * and treasures, equipment fragments, props, and a capacity for each bag. A server playerPackage
 * arrives through UpdatePackage, which rebuilds every bag wholesale and then stores the caps that
 * GetIsAvailablePack compares against current counts. Equipment lives in several packages keyed by
 * formation index: key 0 holds every piece, and keys 1 to 5 hold only the pieces assigned to that
 * formation, so single-item updates touch both the formation package and package 0. Fragments are
 * re-sorted after every change, and props sit in a list sorted by id. Small error-parameter types
 * and a lazily built error-code manager factory share the file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using System.Linq;
using System;

namespace Welvavex.Logic.UData
{
	public class PlayerPackageData
	{
		/// <summary>
		/// Shared instance returned by GetInstance; ShutDown clears it so the next GetInstance
		/// starts with empty bags.
		/// </summary>
		static PlayerPackageData instance;
		/// <summary>
		/// Capacity per bag, keyed by the integer value of EPlayerPackageType; empty until
		/// UpdatePackage or SetPropPackCap fills it.
		/// </summary>
		public Dictionary<int, int> dPackCap =new Dictionary<int, int>();
		/// <summary>
		/// Capacity given to each formation package (keys 1 to 5) when CreateEquipmentPackage
		/// builds them.
		/// </summary>
		int maxEquipPerLegion = 6;

		/// <summary>
		/// Leaves equipPackage empty. Formation packages exist only after
		/// UpdatePlayerEquipmentPackage runs, and until then lookups such as GetSamePosEquip return
		/// null.
		/// </summary>
		private PlayerPackageData()
		{
			fragPackage =new List<FragData>();
			iCurInfo = 1;

			propPackage =new SortedList<int, PropData>();
            dPackCap = new Dictionary<int, int>();

            maxEquipPerLegion = 6;
			equipPackage = new Dictionary<int, IPlayerPackage>();
		}
		
		public static PlayerPackageData GetInstance()
		{
			if (instance == null)
			{
				instance = new PlayerPackageData();
			}
			return instance;
		}
		
		/// <summary>
		/// Only drops the static reference; callers still holding the old object keep using it.
		/// </summary>
		public void ShutDown()
		{
			instance = null;
		}
		
		
		/// <summary>
		/// Counts items in one bag. Equipment sums the items of equip types 1 to 4 in package 0,
		/// and treasure sums types 5 and 6, both read through the instance held by LocalUserData.
		/// Both need package 0 to exist, since a null list from GetSamePosEquip makes AddRange
		/// throw.
		/// </summary>
		public int GetCurWeight(EPlayerPackageType pType)
		{
			List<IPackageItem> tempList = new List<IPackageItem>();
			List<IPackageItem> allList = new List<IPackageItem>();
			tempList.Clear();
			allList.Clear();
			switch(pType)
			{
			case EPlayerPackageType.eEquipment:
				IPlayerPackage tempPackage = LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage[0];
				for(int i=1; i<5; i++)
				{
					tempList = LocalUserData.GetInstance().mPlayerPackageData.GetSamePosEquip((EequipType)i);
					allList.AddRange(tempList);
				}
				return allList.Count;
			case EPlayerPackageType.eEquipFragment:
				return fragPackage.Count;
			case EPlayerPackageType.ePorp:
				return propPackage.Count;
            case EPlayerPackageType.eTreasure:
                IPlayerPackage tempTreasurePackage = LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage[0];
                // The loop runs 1 to 7, but only 5 and 6 pass the check. For example, 2 pieces of
                // type 5 and 1 of type 6 give 3.
                for (int i = 1; i <= 7; i++)
                {
                    if (i == 5 || i == 6)
                    {
                        tempList = LocalUserData.GetInstance().mPlayerPackageData.GetSamePosEquip((EequipType)i);
                        allList.AddRange(tempList);
                    }
                }
                return allList.Count;
            // Any other type returns the number of equipment packages rather than a count of
            // items.
            default:
				return equipPackage.Count;
			}
		}

		/// <summary>
		/// Checks bags in a fixed order (props, fragments, equipment, treasure) and returns the
		/// code of the first full one. A bag counts as full once its count reaches its cap. The
		/// dictionary indexer throws KeyNotFoundException if the caps have not been stored yet, so
		/// UpdatePackage must run first.
		/// </summary>
		public ErrorCode GetIsAvailablePack()
		{
            if (GetCurWeight(EPlayerPackageType.ePorp) >= dPackCap[1])
            {
                return ErrorCode.PROP_PACKAGE_FULL;
            }
            else if (GetCurWeight(EPlayerPackageType.eEquipFragment) >= dPackCap[3])
            {
                return ErrorCode.EQPT_CHIP_PACKAGE_FULL;
            }
            else if (GetCurWeight(EPlayerPackageType.eEquipment) >= dPackCap[2])
            {
                return ErrorCode.EQPT_PACKAGE_FULL;
            }
            else if (GetCurWeight(EPlayerPackageType.eTreasure) >= dPackCap[4])
            {
                return ErrorCode.TREA_PACKAGE_FULL;
            }

			return ErrorCode.OK;
		}

		/// <summary>
		/// Only equipment is served, as package 0, or null when the packages are not built.
		/// Fragments return null without asserting; any other type asserts and returns null.
		/// </summary>
		public IPlayerPackage GetPlayerPackage(EPlayerPackageType pType)
		{
			IPlayerPackage ret = null;
			switch(pType)
			{
				case EPlayerPackageType.eEquipment:
				ret = equipPackage.ContainsKey(0) ? equipPackage[0]:null;
				break;
				case EPlayerPackageType.eEquipFragment:
				break;
			default:
				Logger.Assert(false, " pType : "+pType.ToString() + " not found!!");
				break;
			}
			return ret;
		}

		/// <summary>
		/// Same mapping as GetPlayerPackage but returns package 0's capacity, or 0 when it does not
		/// exist.
		/// </summary>
		public float GetPackageCap(EPlayerPackageType pType)
		{
			float ret = 0;
			switch(pType)
			{
				case EPlayerPackageType.eEquipment:
				ret = equipPackage.ContainsKey(0) ? equipPackage[0].GetPackageCapacity():0;
				break;
				case EPlayerPackageType.eEquipFragment:
				break;
			default:
				Logger.Assert(false, " pType : "+pType.ToString() + " not found!!");
				break;
			}
			return ret;
		}

        /// <summary>
        /// Bags are rebuilt before caps are stored. The equipment cap goes both to package 0's
        /// capacity and into dPackCap.
        /// </summary>
        public void UpdatePackage(playerPackage pkg)
		{
			UpdPlayerEquipPack(pkg.eqpts, pkg.treasures, pkg.eqpt_max);
			UpPlerFragPack(pkg.eqpt_chips);
			UpPlerPack(pkg.props);

            SetPropPackCap(EPlayerPackageType.ePorp, pkg.prop_max);
            SetPropPackCap(EPlayerPackageType.eEquipment, pkg.eqpt_max);
            SetPropPackCap(EPlayerPackageType.eEquipFragment, pkg.eqpt_chip_max);
            SetPropPackCap(EPlayerPackageType.eTreasure, pkg.treasure_max);
        }

        /// <summary>
        /// Inserts or overwrites the cap for one bag. The key is the enum's integer value, which is
        /// what GetIsAvailablePack reads back.
        /// </summary>
        public void SetPropPackCap(EPlayerPackageType packType, int packCap)
        {
            if (dPackCap.ContainsKey((int)packType))
            { dPackCap[(int)packType] = packCap; }
            else
            { dPackCap.Add((int)packType, packCap); }
        }

		//装备部分============start
		Dictionary<int, IPlayerPackage> equipPackage ;

		/// <summary>
		/// Exposes the live dictionary; assigning replaces the whole formation layout.
		/// </summary>
		public Dictionary<int, IPlayerPackage> mEquipPackage
		{
			get{return equipPackage;}
			set{equipPackage = value;}
		}
        //远端发送整最新的装备包
        public void UpdPlayerEquipPack(List<equipment> eqpList, List<equipment> treaList, int packCap)
        {
            List<EquipData> eqpItemPackage = new List<EquipData>();
            foreach (equipment eqpm in eqpList)
            {
                eqpItemPackage.Add(Formula_cs.GetEquipDataByNetEquip(eqpm));
            }
            foreach (equipment eqpm in treaList)
            {
                eqpItemPackage.Add(Formula_cs.GetEquipDataByNetEquip(eqpm));
            }
            UpdatePlayerEquipmentPackage(eqpItemPackage, packCap);
        }
		/// <summary>
		/// Rebuilds packages 0 to 5 before the null check, so even an empty or null list leaves
		/// fresh empty packages. Each piece goes into package 0 and, when its team_index is nonzero
		/// and has a package, into that formation package too, sharing the same EquipmentItem
		/// object.
		/// </summary>
		public void UpdatePlayerEquipmentPackage(List<EquipData> listData, float packageCap)
		{
			CreateEquipmentPackage(packageCap);

			if(null == listData || 0>= listData.Count)
				return ;

			IPlayerPackage globalPackage = equipPackage[0];
			IPlayerPackage formPackage = null;
			EquipmentItem item = null;
			foreach(EquipData eData in listData)
			{
				if(null == eData)
					continue;

				formPackage = null;
				int tempIdx = eData.equip_List.team_index;
				Logger.LogMsg("eData equipment formIdx : "+tempIdx);
				if (equipPackage.ContainsKey(tempIdx) && 0!= tempIdx)
				{
					formPackage = equipPackage[tempIdx];
				}

				item = new EquipmentItem (eData);
				globalPackage.AddItem(item);

				if(null!= formPackage)
				{
					formPackage.AddItem(item);
				}
			}

			Logger.LogMsg("   logMsg   ::"+equipPackage[1].GetPlayerPackageList().Count);
		}

		/// <summary>
		/// Searches formDatasDic[1] for the entry whose card list id matches and returns its
		/// formation index. Entries without a card list are skipped, and -1 means no match.
		/// </summary>
		int GetFormIdxByCardListId(int cardListId)
		{
			foreach(KeyValuePair<int, FormListData> cFormData in LocalUserData.GetInstance().formDatasDic[1])
			{
				if(null == cFormData.Value || null == cFormData.Value.cardListData)
					continue;

				if(cFormData.Value.cardListData.id == cardListId)
				{
					return cFormData.Value.formListData.idx;
				}
			}

			return -1;
		}

		/// <summary>
		/// Reverse of GetFormIdxByCardListId: maps a formation index to a card list id, or -1 when
		/// absent.
		/// </summary>
		int GetCardIdByFormIndex(int index)
		{
			foreach(KeyValuePair<int, FormListData> cFormData in LocalUserData.GetInstance().formDatasDic[1])
			{
				if(null == cFormData.Value || null == cFormData.Value.cardListData)
					continue;

				if(cFormData.Value.formListData.idx == index)
				{
					return cFormData.Value.cardListData.id;
				}
			}

			return -1;
		}

		/// <summary>
		/// Form index and last-form index 0 mean the piece goes only into package 0 and nothing is
		/// removed.
		/// </summary>
		public void AddNewEquipment(equipment aEquip)
		{
			UpdateEquipItem(0, 0 , aEquip);
		}

		/// <summary>
		/// Creates the target package on demand. For a nonzero cardFormIdx, the item is also added
		/// to package 0 if missing there, checked in the treasure map when pos is above 4 and in
		/// the equipment map otherwise. When cardFormIdx is 0, package 0 itself is the target. If
		/// the piece left another nonzero formation, it is first removed from that package.
		/// </summary>
		public void UpdateEquipItem(int cardFormIdx, int lastFormIdx, equipment aEquip)
		{
            if (aEquip == null)
            {
                Logger.Assert(false, "UpdateEquipItem wrong! item is null!");
                return;
            }

			if(!equipPackage.ContainsKey(cardFormIdx))
			{
				equipPackage.Add(cardFormIdx, PlayerPackageFactory.GetPlayerPackage(EPlayerPackageType.eEquipment));
			}
            Logger.Assert(false, "equipPackage.ContainsKey!" + aEquip.team_index+"  last form id "+ lastFormIdx);
            IPlayerPackage globalPackage = (cardFormIdx == 0) ? null : equipPackage[0];
			IPlayerPackage specPackage = equipPackage[cardFormIdx];

			EquipData tempData = Formula_cs.GetEquipDataByNetEquip(aEquip) ;
			IPackageItem item = new EquipmentItem(tempData);

			if (lastFormIdx != aEquip.team_index && 0 != lastFormIdx && equipPackage.ContainsKey(lastFormIdx))
			{
				equipPackage[lastFormIdx].RemoveItem(tempData);
			}

			EPlayerPackageType pType = EPlayerPackageType.eEquipment;
			if (4 < tempData.equip_Info.pos)
			{
				pType = EPlayerPackageType.eTreasure;
			}
			if(null != globalPackage)
			{
				if (!globalPackage.GetPlayerPackageDic(pType).ContainsKey(aEquip.id))
				{
					globalPackage.AddItem(item);
				}
			}

			specPackage.UpdateItem(item);
		}

		public List<IPackageItem> GetSamePosEquip(EequipType eType, int cid = 0, bool forSelected = false, int selectedFormId = 0)
		{
            if(!equipPackage.ContainsKey(cid))
            {
                return null;
            }
			// Casts to PlayerEquipmentPackage, so every stored package must be that type.
			List<IPackageItem> reList = (equipPackage[cid] as PlayerEquipmentPackage).GetSamePosEquip(eType);
			if(null == reList || 0>= reList.Count)
				return reList;

			// With forSelected, drops pieces whose team_index equals selectedFormId. Removals are
			// collected first because the list cannot change while it is being enumerated.
			if(forSelected)
			{
				EquipData tempEData = null;
				List<IPackageItem> removeList = new List<IPackageItem>() ;
				Logger.LogMsg(" GetSamePosEquip forSelected : "+reList.Count);
				foreach(var item in reList)
				{
					tempEData = (EquipData)item.GetData();
					Logger.LogMsg("  GetSamePosEquip tempItem : "+tempEData.equip_List.team_index + " selectedFormId : "+selectedFormId);
					if(null != tempEData && selectedFormId == tempEData.equip_List.team_index)
					{
						removeList.Add(item);
					}
				}

				if(0 < removeList.Count)
				{
					foreach(IPackageItem item in removeList)
					{
						reList.Remove(item);
					}
				}
				removeList.Clear();
			}
			Logger.LogMsg(" reList : "+reList.Count);
			return reList;
		}

        /// <summary>
        /// Overload keyed by the piece's own team_index, which it rewrites to 0 when not positive.
        /// A formation piece is updated in its package and in package 0. An unassigned piece is
        /// updated in package 0 and removed from every index from 1 to Count-1, which relies on
        /// keys being contiguous from 0.
        /// </summary>
        public void UpdateEquipItem(equipment equip)
        {
            if (0 >= equip.team_index)
            {
                equip.team_index = 0;
            }
			IPlayerPackage specPackage = equipPackage[equip.team_index];
			EquipData tempData = new EquipData(equip, 2);
			tempData.Fresh();
			UpdatePackageItem(tempData, specPackage);

            if (equip.team_index != 0)
            {
                specPackage = equipPackage[0];
                UpdatePackageItem(tempData, specPackage);
            }
            else
            {
                // With the six packages from CreateEquipmentPackage, Count is 6 and i runs 1 to 5.
                for (int i = 0, max = equipPackage.Count; i < max; i++)
                {
                    if (0 != i)
                    {
                        specPackage = equipPackage[i];
                        specPackage.RemoveItem(tempData);
                    }
                }
            }

		}

		/// <summary>
		/// Removes the piece from its formation package and, when team_index is nonzero, from
		/// package 0 too. A team_index with no package throws KeyNotFoundException.
		/// </summary>
		public void RemoveEquipItem(equipment equip)
		{
            if (0 >= equip.team_index)
            {
                equip.team_index = 0;
            }
            IPlayerPackage specPackage = equipPackage[equip.team_index];
			EquipData tempData = new EquipData(equip, 2);
			tempData.Fresh();
			specPackage.RemoveItem(tempData);

			if (equip.team_index != 0)
			{
				specPackage = equipPackage[0];
				specPackage.RemoveItem(tempData);
			}
		}
		
		/// <summary>
		/// Wraps the data in a new EquipmentItem before UpdateItem. Null input asserts and is
		/// ignored.
		/// </summary>
		void UpdatePackageItem(EquipData eData, IPlayerPackage aPackage)
		{
			if (null == eData || null == aPackage)
			{
                Logger.Assert(false, "UpdatePackageItem" + (null == eData ? "eData" : "aPackage") + " is Null! ");
                return;
			}

			IPackageItem item = new EquipmentItem(eData);
			aPackage.UpdateItem(item);
		}

		public void ClearEquipPackage()
		{
			equipPackage.Clear();
		}

		/// <summary>
		/// Package 0 gets the whole bag capacity; packages 1 to 5 each get maxEquipPerLegion.
		/// </summary>
		void CreateEquipmentPackage(float cap)
		{
			ClearEquipPackage();
			IPlayerPackage zeroPackage = PlayerPackageFactory.GetANewPlayerPackage(EPlayerPackageType.eEquipment);
			zeroPackage.SetPackageCapacity(cap);
			equipPackage.Add(0, zeroPackage);
			IPlayerPackage firstPackage = null;
			for(int i = 1 ; i<=5;i++ )
			{
				firstPackage = PlayerPackageFactory.GetANewPlayerPackage(EPlayerPackageType.eEquipment);
				firstPackage.SetPackageCapacity(maxEquipPerLegion);
				equipPackage.Add(i, firstPackage);
			}
		}

		//装备部分============end

		//碎片部分============ start
		
		List<FragData> fragPackage;

		public List<FragData> mfragPackage
		{
			get{return fragPackage;}
			set{fragPackage = value;}
		}


		/// <summary>
		/// Puts fragments whose count reaches their synthetic threshold first, then the rest, each
		/// group ordered by SortSamePosEquipListInfo. fragPackage is replaced by a new list, so a
		/// list fetched earlier through mfragPackage no longer tracks later changes.
		/// </summary>
		public List<FragData> GetSortFragList()
		{
			List<FragData> framgSendList = new List<FragData>();
			List<FragData> fragSynthList = new List<FragData>();
			foreach(var fragInfo in fragPackage)
			{
				if(fragInfo.fragNet.num >= fragInfo.frag_Info.synthetic)
				{
					framgSendList.Add(fragInfo);
				}
				else
				{
					fragSynthList.Add(fragInfo);
				}
			}
			framgSendList.Sort(SortSamePosEquipListInfo);
			fragSynthList.Sort(SortSamePosEquipListInfo);
			fragPackage = framgSendList;
			foreach(var fragInfo in fragSynthList)
			{
				fragPackage.Add(fragInfo);
			}
			return fragPackage;

		}

		/// <summary>
		/// Higher quality sorts first: eq1 quality 5 against 3 sets iCurInfo to -1. A tie returns
		/// false so the next key decides.
		/// </summary>
		public bool ChooseQuality(FragData eq1, FragData eq2)
		{
			if(eq1.frag_Info.quality > eq2.frag_Info.quality)
			{
				iCurInfo = -1;
			}
			else if(eq1.frag_Info.quality < eq2.frag_Info.quality)
			{
				iCurInfo = 1;
			}
			else if(eq1.frag_Info.quality == eq2.frag_Info.quality)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Lower pos sorts first, and ChooseRank and ChooseId do the same for rank and id.
		/// </summary>
		public bool ChoosePos(FragData eq1, FragData eq2)
		{
			if(eq1.frag_Info.pos < eq2.frag_Info.pos)
			{
				iCurInfo = -1;
			}
			else if(eq1.frag_Info.pos > eq2.frag_Info.pos)
			{
				iCurInfo = 1;
			}
			else if(eq1.frag_Info.pos == eq2.frag_Info.pos)
			{
				return false;
			}
			return true;
		}
		public bool ChooseRank(FragData eq1, FragData eq2)
		{
			if(eq1.frag_Info.rank < eq2.frag_Info.rank)
			{
				iCurInfo = -1;
			}
			else if(eq1.frag_Info.rank > eq2.frag_Info.rank)
			{
				iCurInfo = 1;
			}
			else if(eq1.frag_Info.rank == eq2.frag_Info.rank)
			{
				return false;
			}
			return true;
		}
		public bool ChooseId(FragData eq1, FragData eq2)
		{
			if(eq1.frag_Info.id < eq2.frag_Info.id)
			{
				iCurInfo = -1;
			}
			else if(eq1.frag_Info.id > eq2.frag_Info.id)
			{
				iCurInfo = 1;
			}
			else if(eq1.frag_Info.id == eq2.frag_Info.id)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// The Choose* helpers pass their result back through iCurInfo. An exact tie returns 0, so
		/// equal entries compare as equal.
		/// </summary>
		private int SortSamePosEquipListInfo(FragData e1, FragData e2)
		{
			// Keys in order: quality descending, then pos, rank and id ascending.
			if(ChooseQuality(e1, e2))
			{
				return iCurInfo;
			}
			if(ChoosePos(e1, e2))
			{
				return iCurInfo;
			}
			if(ChooseRank(e1, e2))
			{
				return iCurInfo;
			}
			if(ChooseId(e1, e2))
			{
				return iCurInfo;
			}
			return 0;
		}

		int iCurInfo = 1;


		/// <summary>
		/// Rebuilds the fragment bag from the server list, then sorts it.
		/// </summary>
		public void UpPlerFragPack(List<cellMap> frgList)
		{
			fragPackage.Clear();
			for (int i = 0; i < frgList.Count; i++)
			{
				fragPackage.Add(GetInitFragData(frgList[i]));
			}
			GetSortFragList();
		}
		/// <summary>
		/// Only the first entry of frgList is used. A positive num replaces the fragment with the
		/// same id or appends it, while zero or less removes it. The bag is re-sorted afterwards.
		/// </summary>
		public void UpPlerFragItem(List<cellMap> frgList)
		{
			bool isFind = false;
			if(0 < frgList[0].num)
			{
				for (int i = 0; i < fragPackage.Count; i++)
				{
					if(fragPackage[i].fragNet.id == frgList[0].id)
					{
						fragPackage[i] = GetInitFragData(frgList[0]);
						GetSortFragList();
						isFind = true;
					}
				}
				if(!isFind)
				{
					fragPackage.Add(GetInitFragData(frgList[0]));
				}
			}
			else
			{
				for (int i = 0; i < fragPackage.Count; i++)
				{
					if(fragPackage[i].fragNet.id == frgList[0].id)
					{
						fragPackage.Remove(fragPackage[i]);
					}
				}
			}
			GetSortFragList();
		}

		/// <summary>
		/// Subtracts num from the matching fragment's count and drops the fragment once it reaches
		/// 0 or below, e.g. 3 held minus 3 used removes it.
		/// </summary>
		public void FragMinsItemNum(int id, int num)
		{
			for (int i = 0; i < fragPackage.Count; i++)
			{
				if(fragPackage[i].fragNet.id == id)
				{
					fragPackage[i].fragNet.num -= num;
					if(0>=fragPackage[i].fragNet.num)
					{
						fragPackage.Remove(fragPackage[i]);
					}
				}
			}
			GetSortFragList();
		}
		
		/// <summary>
		/// Wraps the server cell as item type 3 and loads its item_info row by id.
		/// </summary>
		public FragData GetInitFragData(cellMap epm)
		{

			FragData pData = new FragData(epm, 3);
			
			pData.InitPropInfoById(epm.id);

			return pData;

		}

		//碎片部分============ end

		//道具部分==========  start
        SortedList<int,PropData> propPackage;

        public SortedList<int, PropData> proppackage
        {
            get { return propPackage; }
            set { propPackage = value; }
        }

        /// <summary>
        /// Rebuilds the prop bag keyed by id. A repeated id is logged and the later entry wins.
        /// </summary>
        public void UpPlerPack(List<cellMap> frgList)
        {
            propPackage.Clear();
            for (int i = 0; i < frgList.Count; i++)
            {
                if (propPackage.ContainsKey(frgList[i].id))
                {
                    Logger.LogError("UpPlerPack  duplicate prop id:" + frgList[i].id);
                    propPackage[frgList[i].id] = GetInitPropData(frgList[i]);
                }
                else
                    propPackage.Add(frgList[i].id, GetInitPropData(frgList[i]));
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an id not in the bag. Removes the prop when its count
        /// falls to 0 or below.
        /// </summary>
        public void MinsItemNum(int id, int num)
        {
            propPackage[id].cellMapNet.num -= num;
            if (0 >= propPackage[id].cellMapNet.num)
            {
                propPackage.Remove(id);
            }
        }

        /// <summary>
        /// Item type 1 marks a prop.
        /// </summary>
        public PropData GetInitPropData(cellMap epm)
        {
            PropData pData = new PropData(epm, 1);

            pData.InitPropInfoById(epm.id);

            return pData;
        }
        //道具部分==========  end
    }

    public class PropData
    {
        public cellMap cellMapNet = null;
        public int itemType = 1;//1为道具，2为装备，3为碎片,4为宝物,5为聊天表情
        public Welvavex.Base.Db.item_info.item_info_data GetItemInfo;//装备，碎片，道具公共的属性

        public PropData(cellMap cellmapNet, int itemtype)
        {
            cellMapNet = cellmapNet;
            itemType = itemtype;
        }
        /// <summary>
        /// Fills GetItemInfo from the item_info table by id.
        /// </summary>
        public void InitPropInfoById(int PropId)
        {
            GetItemInfo = Welvavex.Base.Db.item_info.GetDataById(PropId);
        }
    }

    public class ErrorCodeParam
    {
        public ErrorCode errorCode = ErrorCode.OK;
    }

    /// <summary>
    /// Carries purchase details for an over-times error together with the message box callback.
    /// </summary>
    public class ErrorCodeOverTime : ErrorCodeParam
    {
        public int costMn;

        public int totalTimes;
		public int buy_cnt;
        public Welvavex.Logic.UI.Frame.MessageBox.OnClickMsgBtnCB cb;

        /// <summary>
        /// A separate field from the inherited errorCode. Code reading through an ErrorCodeParam
        /// reference sees the base field, which stays OK.
        /// </summary>
        public ErrorCode errorCode = ErrorCode.MAP_PVE_OVER_TIMES;

		public ErrorCodeOverTime(int costMn, int buy_cnt, int totalTimes, Welvavex.Logic.UI.Frame.MessageBox.OnClickMsgBtnCB cb)
        {
            this.costMn = costMn;
			this.buy_cnt = buy_cnt;
            this.totalTimes = totalTimes;
            this.cb = cb;
        }
    }

    public class VIPErrorCodeParam : ErrorCodeParam
    {
        public int FunNameID;
        public string FunColName;
    }

    public class ErrMgrFact
    {
        public ErrMgrFact() { }

        static IErrorCodeMgr instance = null;
        /// <summary>
        /// Creates ErrorCodeMgrImpl on the first call and returns that same instance until
        /// ShutDown.
        /// </summary>
        public static IErrorCodeMgr Inst()
        {
            if (instance == null)
            {
                instance = new ErrorCodeMgrImpl();
            }
            return instance;
        }

        /// <summary>
        /// Lets the manager shut itself down before the reference is dropped, so the next Inst
        /// builds a new one.
        /// </summary>
        public static void ShutDown()
        {
            if (instance != null)
                instance.ShutDown();

            instance = null;
        }

    }

}
