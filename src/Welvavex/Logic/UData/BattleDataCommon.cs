/*
 * Keeps one play mode, manual by default, that is shared by the PVE, PVP-level, activity and Dott
 * stage types. RecordPlayModel stores a mode only for those types. GetPlayModelByStageType reads
 * it back for the same types and returns eAuto1 for arena and plunder stages.
 */
using Welvavex.Base.Util;

namespace Welvavex.Logic.UData
{
    public class BattleDataCommon
    {
        private EPlayerPlayModel mPlayModel = EPlayerPlayModel.eManual;
        /// <summary>
        /// Arena and plunder types are accepted without a log, but they return false and leave the
        /// stored mode unchanged. Unknown types log an error and also return false.
        /// </summary>
        public bool RecordPlayModel(ELevelType stageType, EPlayerPlayModel model)
        {
            bool success = false;
            switch (stageType)
            {
                case ELevelType.ePveLevel:
                case ELevelType.ePveMBoss:
                case ELevelType.ePveLBoss:
                case ELevelType.ePvpLevel:
                case ELevelType.ePveActivity:
                case ELevelType.eDott:
					this.PlayModel = model;
                    success = true;
                    break;
                case ELevelType.PvpArena:
                case ELevelType.eRob:
                    break;
                default:
                    Logger.LogError(" wrong stageType! ");
                    break;
            }
            return success;
        }

		/// <summary>
		/// The case lists here and in RecordPlayModel must stay aligned, or a mode recorded for a
		/// type would not be read back. Unknown types log an error and still get eAuto1.
		/// </summary>
		public EPlayerPlayModel GetPlayModelByStageType(ELevelType stageType)
        {
            EPlayerPlayModel ret = EPlayerPlayModel.eAuto1;
            switch (stageType)
            {
                case ELevelType.ePveLevel:
                case ELevelType.ePveMBoss:
                case ELevelType.ePveLBoss:
                case ELevelType.ePvpLevel:
                case ELevelType.ePveActivity:
                case ELevelType.eDott:
					ret = this.PlayModel;
                    break;
                case ELevelType.PvpArena:
                case ELevelType.eRob:
                    ret = EPlayerPlayModel.eAuto1;
                    break;
                default:
                    Logger.LogError(" wrong stageType! user default value: Auto1! ");
                    break;
            }
            return ret;
        }

		/// <summary>
		/// Unlike RecordPlayModel, this setter stores any mode without a stage-type check.
		/// </summary>
		public EPlayerPlayModel PlayModel
		{
			get
			{
				return this.mPlayModel;
			}

			set
			{
				this.mPlayModel = value;
			}
		}
    }
}
