/*
 * Component that only holds a serialized array of UI toggles.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class MyFuncControlTest : MonoBehaviour
    {
        [SerializeField] private UnityEngine.UI.Toggle[] toggles;
    }
}
