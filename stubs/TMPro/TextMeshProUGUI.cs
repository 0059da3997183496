// Stand-in for TextMesh Pro's TMPro.TextMeshProUGUI: the text and SetText filling {0} {1} {2} with numbers.
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        [field: SerializeField, HideInInspector] public string text { get; set; } = "";

        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, float arg0) => SetText(sourceText, arg0, 0, 0);
        public void SetText(string sourceText, float arg0, float arg1) => SetText(sourceText, arg0, arg1, 0);

        /// <summary>{n} prints an integral value with no decimals; {n:format} uses a .NET numeric format.</summary>
        public void SetText(string sourceText, float arg0, float arg1, float arg2)
        {
            float[] args = { arg0, arg1, arg2 };
            text = Regex.Replace(sourceText, @"\{([0-2])(?::([^}]*))?\}", m =>
            {
                float v = args[m.Groups[1].Value[0] - '0'];
                return m.Groups[2].Success ? v.ToString(m.Groups[2].Value, CultureInfo.InvariantCulture)
                    : v % 1 == 0 ? ((double)v).ToString("0", CultureInfo.InvariantCulture) : v.ToString(CultureInfo.InvariantCulture);
            });
        }
    }
}
