/*
 * Empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class CustomShaderFinder : MonoBehaviour
    {
        
    }
}
