using System.Collections.Generic;
using EvneRia;

namespace TALLERIO
{
    /// <summary>
    /// Provides language-based resource management for TALLERIO.
    /// </summary>
    public static class LanguageManager
    {
        /// <summary>
        /// Unified dictionary of all interface texts with Chinese and English.
        /// </summary>
        private static readonly Dictionary<string, string[]> Texts = new Dictionary<string, string[]>
        {
            { "WindowTitle", new[] { "信道信息", "Channel Information" } },
            { "ButtonText",  new[] { "按钮", "Button" } }
        };

        /// <summary>
        /// Gets the localized text by key.
        /// </summary>
        public static string GetText(string key)
        {
            // Entries that do not hold exactly two texts are treated as missing, so indexing by
            // the language number below cannot go past a Chinese and English pair.
            if (Texts.TryGetValue(key, out var value) && value.Length == 2)
            {
                // MainForm.LanguageNum selects the column, where 0 is Chinese and 1 is English in
                // the table above.
                return value[MainForm.LanguageNum];
            }
            // An unknown key comes back unchanged, so the caller shows the key itself.
            return key;
        }
    }
}
