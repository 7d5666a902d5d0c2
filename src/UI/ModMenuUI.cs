/*
 * Draws the menu window while it is open, localized and in JapaneseFontHelper's font.
 */
using CloverPitAllInOne.Config;
using UnityEngine;

namespace CloverPitAllInOne.UI
{
    public class ModMenuUI : MonoBehaviour
    {
        private const int FontSize = 14;
        /// <summary>
        /// Static so the toggle controller can flip it without a reference to this component; all
        /// instances share it.
        /// </summary>
        public static bool IsOpen { get; set; }
        /// <summary>
        /// Reassigned from GUILayout.Window's result each frame, so the next frame draws the window
        /// at the returned position.
        /// </summary>
        private Rect _windowRect = new(20, 20, 320, 160);

        private void OnGUI()
        {
            // While closed nothing is drawn and the font helper is not called.
            if (!IsOpen) return;
            // Null keeps Unity's default font.
            GUI.skin.font = JapaneseFontHelper.EnsureFont(FontSize, Plugin.Log);
            _windowRect = GUILayout.Window(Plugin.UiWindowId, _windowRect, DrawWindow, Plugin.PluginName);
        }

        private void DrawWindow(int id)
        {
            GUILayout.Label(Localization.Text("Language: ", "言語: ") + Localization.CurrentLanguage);
            GUILayout.Label(Localization.Text("Font: ", "フォント: ") + JapaneseFontHelper.LoadedFontSummary);
            GUILayout.Label(Localization.Text("Toggle key: ", "切替キー: ") + ModConfig.MenuToggleKey.Value);
        }

        /// <summary>
        /// Releases the font JapaneseFontHelper holds, which leaves LoadedFont null, as the tests
        /// check.
        /// </summary>
        private void OnDestroy() => JapaneseFontHelper.Dispose();
    }
}
