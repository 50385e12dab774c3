using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop, with the character picker's scroll.
/// </summary>
public class ShopScreen : MonoBehaviour
{
    public ScrollRect CharacterSelectScroll;
}
