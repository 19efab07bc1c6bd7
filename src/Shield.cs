/*
 * A shield that is switched off by deactivating its object.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
	public void deactivate() { gameObject.SetActive(false); }
}
