// Stands in for Coffee's UIEffect (Coffee.UIExtensions): the tone effect on a UI graphic.
using UnityEngine;

namespace Coffee.UIExtensions
{
    public class UIEffect : MonoBehaviour
    {
        /// <summary>Tone effect strength, 0 (none) to 1 (full, e.g. greyed out).</summary>
        public float toneLevel;
    }
}
