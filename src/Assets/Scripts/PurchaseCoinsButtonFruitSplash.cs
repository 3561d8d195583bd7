/*
 * Declares an empty MonoBehaviour with no fields or handlers.
 */
using UnityEngine;

public class PurchaseCoinsButtonFruitSplash : MonoBehaviour {
}
