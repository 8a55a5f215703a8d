// Stand-in for Luminosity's example menu page: a page object the MainMenu shows or hides, known by its ID.
using UnityEngine;

namespace Luminosity.IO.Examples
{
    public class MenuPage : MonoBehaviour
    {
        public string ID;
    }
}
