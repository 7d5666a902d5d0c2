/*
 * Opens or closes the menu when the configured toggle key is pressed.
 */
using CloverPitAllInOne.Config;
using CloverPitAllInOne.UI;
using UnityEngine;

namespace CloverPitAllInOne.Features
{
    public class Tab1RuntimeController : MonoBehaviour
    {
        private void Update()
        {
            if (Input.GetKeyDown(ModConfig.MenuToggleKey.Value))
                ModMenuUI.IsOpen = !ModMenuUI.IsOpen;
        }
    }
}
