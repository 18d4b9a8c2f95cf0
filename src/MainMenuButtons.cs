/*
 * Menu button handlers: ExitGame calls Application.Quit, and InfoPanel shows or hides the info
 * canvas each time it is clicked.
 */
using UnityEngine;
using UnityEngine.UI; 

[System.Serializable]
public class MainMenuButtons : MonoBehaviour {

	public Canvas panelInfoCanvas;
	public bool infoOpen;

	
	public void Start ()
	{}

	public void Update() 
	{}

	public void ExitGame ()
{
	Application.Quit();
}

/// <summary>
/// Flips infoOpen and sets the canvas enabled flag to match; panelInfoCanvas must be assigned.
/// </summary>
public void InfoPanel (){
		if (!infoOpen)
		{
			infoOpen = true;
			panelInfoCanvas.enabled = true;
		}
		else if (infoOpen)
		{
			infoOpen = false;
			panelInfoCanvas.enabled = false;
		}
	}
	}
