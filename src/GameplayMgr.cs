/*
 * Singleton holding one resource loader allocated under the name "GameplayMgr".
 */
using Qarth;

namespace SydaTia.Game
{
    public class GameplayMgr : TMonoSingleton<GameplayMgr>
    {
        public ResLoader MainLoader = ResLoader.Allocate("GameplayMgr");
    }
}
