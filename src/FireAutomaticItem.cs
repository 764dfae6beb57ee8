using UnityEngine;
using UnityEngine.UI;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Shop row for automatic fire: locked until the feature is unlocked.
    /// </summary>
    public class FireAutomaticItem : MonoBehaviour
    {
        [SerializeField] private Image m_LockedImg;

        public void InitUI()
        {
            m_LockedImg.gameObject.SetActive(!DataClassHandler<GameData>.data.fireAutomaticData.IsUnlock);
        }
    }
}
