/*
 * Empty MonoBehaviour that declares no fields or methods.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class I18ImgHelper : MonoBehaviour
    {
    }
}
