/*
 * Singleton that plays one dialogue session line by line on the Home frame. BeginDialogue loads
 * the line count and line list from Formula_cs, subscribes CheckDialogue to the eCheckDialogueStep
 * slot of DialogueSystemEventMgr.funcs and shows the first line. Each later raise of that slot
 * shows the next line; once word_id passes words_count the state is cleared, the handler is
 * unsubscribed and the frame closes the dialogue.
 */
using UnityEngine;
using Welvavex.Logic.DialogueSystem.Def;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using Welvavex.Base.Db;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.UI;

namespace Welvavex.Logic.DialogueSystem
{
    public class DialogueSystemMgr : IDialogueSystem
    {
        private int dialogue_id;                //一段对话的id 
        private int word_id;                    //一句话id
        private int words_count;
        private story_info.story_info_data word;
        private List<story_info.story_info_data> word_list = new List<story_info.story_info_data>();

        private DialogueSystemMgr()
        {
        }

        /// <summary>
        /// The static initializer creates the instance when the class initializes; GetInstance also
        /// creates it if it is still null.
        /// </summary>
        private static DialogueSystemMgr instance = GetInstance();

        public void Init()
        {

        }

        public static DialogueSystemMgr GetInstance()
        {
            if (instance == null)
            {
                instance = new DialogueSystemMgr();
            }

            return instance;
        }

        public void BeginDialogue(int session_id)
        {
            InitDialogue(session_id);
        }

        public void CheckDialogue()
        {
            if (word_id <= words_count) 
            {
                RunDialogue();
                word_id += 1;
            }
            else
            {
                FinishDialogue();
            }
        }

        private void InitDialogue(int session_id)
        {
            dialogue_id = session_id;
            word_id = 1;                                                    
            words_count = Formula_cs.GetWordsCount(session_id);
            word_list = Formula_cs.GetStoryListByStoryId(session_id);
            // Each BeginDialogue adds one subscription and only FinishDialogue removes one, so
            // starting a second session before the first finishes leaves two.
            DialogueSystemEventMgr.funcs[(int)DialogueSystemEventID.eCheckDialogueStep] += CheckDialogue;
            // Shows the first line at once; later lines wait for eCheckDialogueStep to be raised.
            CheckDialogue();
        }

        private void RunDialogue()
        {
            word = word_list[word_id - 1];
			HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameEnum.Home) as HomeFrame;
			frame.ShowDialogue(word);
        }	

        private void FinishDialogue() 
        {
            word = null;
            dialogue_id = 0;
            word_id = 0;
            words_count  = 0;
            DialogueSystemEventMgr.funcs[(int)DialogueSystemEventID.eCheckDialogueStep] -= CheckDialogue;
			HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameEnum.Home) as HomeFrame;
			frame.CloseDialogue();
        }
    }
}
