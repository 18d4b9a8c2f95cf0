/*
 * Empty component that adds no behaviour of its own when attached.
 */
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {

}
