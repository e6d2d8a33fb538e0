/*
 * Global static key bindings. Menu copies EnterKey once in Awake.
 */
using UnityEngine;

public class KeyController : MonoBehaviour
{
    public static KeyCode AttackKey = KeyCode.F;
    public static KeyCode EnterKey = KeyCode.G;
    public static KeyCode BagKey = KeyCode.Space;
}
