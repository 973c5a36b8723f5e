/*
 * Keeps the local friend list, the list of pending friend requests and one pending player,
 * carAddFriend, and wraps the socket requests that change or query friends. Accepting a request
 * sends CTSacceptFriendRequest; on an OK reply AddNewFriend appends carAddFriend to friend, and on
 * a failed reply the id is removed from friend and "nethint" is dispatched with the code. Deleting
 * asks for confirmation first and removes the friend locally only after an OK reply. The lookup
 * and recommendation calls parse the reply and pass it to the caller's callback without touching
 * local state.
 */
using System.Collections.Generic;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UI;
using Welvavex.Base.Event;
using SimpleJson;
using System;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.MLan;
using Welvavex.Base.Util;


namespace Welvavex.Logic.UData
{
	public class SocialData
	{
		public List<playerFriend> friend = new List<playerFriend>();
		public List<playerFriend> applyingFriend = new List<playerFriend>();
        public playerFriend carAddFriend;
	    public int maxFriend;
		private SocialData ()
		{
		}
		private static SocialData dataInstance;
		public static SocialData Get ()
		{
			if (dataInstance == null) {
				dataInstance = new SocialData ();
			}
			return dataInstance;
		}
        /// <summary>
        /// init clears the lists only once per instance. After ShutDown, the next Get creates a new
        /// instance whose init runs again.
        /// </summary>
        bool b_init = false;
        public void init()
		{
			if (b_init)
				return;
				
			b_init = true;
			friend.Clear();
			applyingFriend.Clear();
		}
		
		public playerFriend getFrindbyId(string id)
		{
            // A null or empty id returns the first friend when there is one; otherwise this
            // returns the first friend whose player_id matches, or null.
            if (string.IsNullOrEmpty(id) && 0 < friend.Count)
            {
                return friend[0];
            }
            foreach (playerFriend frd in friend)
            {
                if (frd.player_id == id)
                {
                    return frd;
                }
            }
            return null;
		}

        public void deleteFriendById(string id)
        {
            foreach (playerFriend frd in friend)
            {
                if (frd.player_id == id)
                {
                    // Returning right after Remove ends the foreach, which would otherwise throw
                    // because the list changed during enumeration.
                    friend.Remove(frd);
                    return;
                }
            }
        }

		public playerFriend getApplyingFrindbyId(string id)
		{
			// Here only null, not an empty string, selects the first pending request.
			if (id == null && 0 < applyingFriend.Count)
            {
                return applyingFriend[0];
			}
            foreach (playerFriend frd in applyingFriend)
            {
                if (frd.player_id == id)
                {
					return frd;
				}
			}
			return null;
		}

		public void ApplyMovefriend (string id)
		{
			playerFriend p = null;
            // The match is held and removed after the loop so the list is not changed while it is
            // enumerated. With duplicates, the last match is the one removed.
            foreach (playerFriend frd in friend)
            {
                if (frd.player_id == id)
                {
					p = frd;
				}
			}
            if (p != null)
            {
				friend.Remove(p);
			}
		}

        public void AddNewFriend_RemoveFromApplyList(playerFriend pf)
        {
            // The request entry is removed only when AddFriend accepted the player, so a null or
            // duplicate player leaves applyingFriend unchanged.
            if (AddFriend(pf))
            {
                //删除 新增成功的好友 --- 申请列表。
                playerFriend tmpP = null;
                for (int i = 0, max = applyingFriend.Count; i < max; i++)
                {
                    if (applyingFriend[i].player_id.Equals(pf.player_id))
                    {
                        tmpP = applyingFriend[i];
                        break;
                    }
                }

                if (null != tmpP)
                    applyingFriend.Remove(tmpP);
            }
        }

        public bool AddFriend(playerFriend pf)
        {
            if (null == pf)
            {
                Logger.Assert(false, " Add Friend data is null!");
                return false;
            }

            for (int i = 0, tmax = friend.Count; i < tmax; i++)
            {
                // Duplicates are detected by player_id, and the stored entry is not replaced.
                if (pf.player_id == friend[i].player_id)
                {
                    Logger.LogWarning(" AddNewFriend duplicate! id:" + pf.player_id);
                    return false;
                }
            }

            friend.Add(pf);
            return true;
        }
        
	    public List<playerFriend> AddNewFriend (string id)
	    {
            List<playerFriend> newFriendList = new List<playerFriend>();

            // An id already in friend returns an empty list. Otherwise whatever carAddFriend holds
            // is appended and returned, so the result has at most one entry and carAddFriend must
            // be set beforehand.
            for (int i = 0,tmax = friend.Count; i < tmax; i++)
            {
                if (id == friend[i].player_id)
                {
                    Logger.LogWarning(" AddNewFriend duplicate! id:" + id);
                    return newFriendList;
                }
			}

	        if (carAddFriend != null)
	        {
	            friend.Add(carAddFriend);
	            newFriendList.Add(carAddFriend);
	        }
	        return newFriendList;
	    }
		
	    public void FindCurAddPlayerId(string id)
	    {

	        // The whole list is scanned and the last match wins. With no match, carAddFriend keeps
	        // its previous value.
	        for (int i = 0; i < applyingFriend.Count; i++)
	        {
	            if (id == applyingFriend[i].player_id)
	                carAddFriend = applyingFriend[i];
	        }
	    }

		public void removeFriendFormApplyingList (string id)
		{
			playerFriend p = null;
            foreach (playerFriend frd in applyingFriend)
            {
                if(frd.player_id == id)
                {
					p = frd;
                    break;
				}
			}
			
            if (p != null)
            {
				applyingFriend.Remove(p);
			}
		}
		
		public void acceptFriendRequest (string id)
		{
			CTSacceptFriendRequest cs = new CTSacceptFriendRequest();
			cs.PlayerId = id;
			// The caller has set carAddFriend for this id and drops it from applyingFriend before
			// the reply, so the reply adds the player held now.
			playerFriend accepted = carAddFriend;

			SocketClient.ShareInstance ().SendMsg (cs, (JsonObject jd) => 
			{
				STCacceptFriendRequest sc = new STCacceptFriendRequest ();
				sc.Parse (jd);
				if (sc.code == ErrorCode.OK)
				{
                    carAddFriend = accepted;
                    AddNewFriend(id);
				} 
                else
                {
                    ApplyMovefriend(id);
                    EventSystem.Instance().DispatchEvent("nethint", sc.code);
				}

			});
		}

		public void ShutDown()
		{
			dataInstance = null;
		}
		public void deleteFriend(string playerId)
		{

			// The delete request is sent only from the confirm callback; cancelling does nothing.
			MessageBox.Show (MLangMgr.Inst().GetText (70128), EMsgBoxType.eOkAndCancelBtn, 
                delegate {
						CTSdeleteFriend cs = new CTSdeleteFriend ();
						cs.PlayerId = playerId;
						SocketClient.ShareInstance ().SendMsg (cs, (JsonObject jd) =>
						{
							STCdeleteFriend sc = new STCdeleteFriend ();
							sc.Parse (jd);
							if (sc.code == ErrorCode.OK) 
                            {
                                deleteFriendById(playerId);
                                IEventFactory.GetInstance().SendEvent(new EventDataBase((int)ELogicDataNotify.Event_5));
							} 
                            else
                            {
                                EventSystem.Instance().DispatchEvent("nethint", sc.code);
							}
						});
				                                        }, null);
		}

		public void getFriendByID (CTSgetFriendByID cts, Action<STCgetFriendByID> cb)
		{
			SocketClient.ShareInstance ().SendMsg (cts, jd => {
				STCgetFriendByID sc = new STCgetFriendByID ();
				sc.Parse (jd);
				cb (sc);
			});
		}

		public void getFriendByNickname (string nickname, Action<STCgetFriendByNickname> cb)
		{
			CTSgetFriendByNickname cs = new CTSgetFriendByNickname ();
			cs.PlayerName = nickname;

			SocketClient.ShareInstance ().SendMsg (cs, jd => {
				STCgetFriendByNickname sc = new STCgetFriendByNickname ();
				sc.Parse (jd);
				cb (sc);
			});
		}

		public void recommendFriends (CTSrecommendFriends cts, Action<STCrecommendFriends> cb)
		{
			SocketClient.ShareInstance ().SendMsg (cts, jd => {
				STCrecommendFriends sc = new STCrecommendFriends ();
				sc.Parse (jd);
				cb (sc);
			});
		}

		public void refuseFriend (string playerID)
		{
			CTSrefuseFriendRequest cs = new CTSrefuseFriendRequest ();
			cs.PlayerId = playerID;
			// The reply is parsed, but neither friend list is changed here.
			SocketClient.ShareInstance ().SendMsg (cs, jd => {
				STCrefuseFriendRequest sc = new STCrefuseFriendRequest ();
				sc.Parse (jd);
			});
		}
	}
}
