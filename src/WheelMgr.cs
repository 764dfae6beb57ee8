using Qarth;

namespace SydaTia.Game
{
    public class WheelMgr : TMonoSingleton<WheelMgr>
    {
        /// <summary>
        /// A slot's reward: the base coin times the slot's amount.
        /// </summary>
        public string GetRewardAmountStr(int id)
        {
            BigInteger amount = new BigInteger(TDWheelTable.GetData(id).amount);
            return (TMonoSingleton<GameCtrl>.S.GetBaseCoin() * amount).ToString();
        }
    }
}
