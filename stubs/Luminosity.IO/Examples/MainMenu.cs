// Stand-in for the game's copy of Luminosity's example main menu: it shows one of its pages at a time and keeps the pages left behind.
using System.Collections.Generic;
using UnityEngine;

namespace Luminosity.IO.Examples
{
    public class MainMenu : MonoBehaviour
    {
        public MenuPage[] m_pages = new MenuPage[0];
        public List<MenuPage> m_previousPages = new List<MenuPage>();

        /// <summary>
        /// Shows the page with this ID and hides the others. The page shown before (the first of
        /// m_pages that is active) goes onto m_previousPages. An unknown ID changes nothing.
        /// </summary>
        public void ChangePage(string id)
        {
            MenuPage target = null;
            MenuPage current = null;
            foreach (MenuPage page in m_pages)
            {
                if (target == null && page.ID == id)
                {
                    target = page;
                }
                if (current == null && page.gameObject.activeSelf)
                {
                    current = page;
                }
            }

            if (target == null)
            {
                Debug.Log("MainMenu has no page with the ID '" + id + "'.");
                return;
            }

            if (current != null && current != target)
            {
                m_previousPages.Add(current);
            }
            foreach (MenuPage page in m_pages)
            {
                if (page != target)
                {
                    page.gameObject.SetActive(false);
                }
            }
            target.gameObject.SetActive(true);
        }
    }
}
