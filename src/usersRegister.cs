/*
 * Edits the name and logo of one of four teams, chosen by GLOBAL.selectedTeamReg ("RT1" to "RT4").
 * OnEnable loads that team's stored name and logo index from PlayerPrefs, plays the open animation
 * and sets the transparency of the two logo choices. While status is set by ShowInputField, OnGUI
 * draws a text field and two buttons, and touch taps on Logo1 or Logo2 choose logo index 0 or 1 as
 * a preview. saveUser stores the result and sets the team's stone icon in GLOBAL, while the other
 * button restores the stored logo. Both clear the team selection and play the close animation.
 */
using System;
using UnityEngine;

[Serializable]
public class usersRegister : MonoBehaviour
{
	public GUISkin mySkin;

	public GameObject mainCamera;

	/// <summary>
	/// Holds the edited name. It is loaded in OnEnable, rewritten by the text field each GUI pass,
	/// and stored only when not empty.
	/// </summary>
	public string textFieldString = String.Empty;

	public string selectedTeam = String.Empty;

	/// <summary>
	/// Index into the team's icon arrays. Taps set it to 0 or 1, while OnEnable loads whatever
	/// integer PlayerPrefs holds.
	/// </summary>
	public int selectedLogo;

	/// <summary>
	/// The logo index read from PlayerPrefs in OnEnable. The cancel button writes it back to
	/// discard a previewed choice.
	/// </summary>
	public int lastLogo;

	public GameObject denne;

	public GUIText GuiNameT1;

	public GUIText GuiNameT2;

	public GUIText GuiNameT3;

	public GUIText GuiNameT4;

	public GUITexture Logo1;

	public GUITexture Logo2;

	public Texture2D T1_logo1;

	public Texture2D T1_logo2;

	public Texture2D T2_logo1;

	public Texture2D T2_logo2;

	public Texture2D T3_logo1;

	public Texture2D T3_logo2;

	public Texture2D T4_logo1;

	public Texture2D T4_logo2;

	public GUITexture T1Icon;

	public GUITexture T2Icon;

	public GUITexture T3Icon;

	public GUITexture T4Icon;

	/// <summary>
	/// Each team's icon array and newStone array is indexed by selectedLogo, so each needs at least
	/// two entries for both choices to work.
	/// </summary>
	public Texture2D[] PlayerOneIcon;

	public Texture2D[] PlayerTwoIcon;

	public Texture2D[] PlayerThreeIcon;

	public Texture2D[] PlayerFourIcon;

	public Texture2D[] newStoneAce;

	public Texture2D[] newStoneCharlie;

	public Texture2D[] newStoneDuff;

	public Texture2D[] newStoneBaker;

	/// <summary>
	/// Gates all drawing and hit-testing in OnGUI. ShowInputField sets it and HideInputField clears
	/// it.
	/// </summary>
	private bool status;

	public virtual void OnEnable()
	{
		Color logo1Color = Logo1.guiTexture.color;
		// Both choices start at alpha 0.5. The team block below sets the stored choice to alpha 0,
		// and taps later use the same pairing.
		logo1Color.a = 0.5f;
		Logo1.guiTexture.color = logo1Color;
		Color logo2Color = Logo2.guiTexture.color;
		logo2Color.a = 0.5f;
		Logo2.guiTexture.color = logo2Color;
		selectedLogo = 0;
		lastLogo = 0;
		animation.Play("userRegOpen");
		// Only the block matching GLOBAL.selectedTeamReg runs. Any other value leaves the name,
		// logo textures and icons as they were.
		if (((GLOBAL.selectedTeamReg == "RT1")))
		{
			textFieldString = PlayerPrefs.GetString("T1_NAME");
			if (((textFieldString != String.Empty)))
			{
				GuiNameT1.text = textFieldString;
			}
			else
			{
				textFieldString = String.Empty;
			}
			// GetFloat returns 0 for a missing key, so a team with no saved logo starts at index
			// 0. The cast truncates, so a stored 1 gives 1.
			lastLogo = ((int)(PlayerPrefs.GetFloat("T1_LOGO")));
			selectedLogo = ((int)(PlayerPrefs.GetFloat("T1_LOGO")));
			if (((selectedLogo == 0)))
			{
				logo1Color = Logo1.guiTexture.color;
				logo1Color.a = 0;
				Logo1.guiTexture.color = logo1Color;
			}
			if (((selectedLogo == 1)))
			{
				logo2Color = Logo2.guiTexture.color;
				logo2Color.a = 0;
				Logo2.guiTexture.color = logo2Color;
			}
			// An index beyond the array length throws here.
			T1Icon.texture = PlayerOneIcon[selectedLogo];
			Logo1.texture = T1_logo1;
			Logo2.texture = T1_logo2;
		}
		if (((GLOBAL.selectedTeamReg == "RT2")))
		{
			textFieldString = PlayerPrefs.GetString("T2_NAME");
			if (((textFieldString != String.Empty)))
			{
				GuiNameT2.text = textFieldString;
			}
			else
			{
				textFieldString = String.Empty;
			}
			lastLogo = ((int)(PlayerPrefs.GetFloat("T2_LOGO")));
			selectedLogo = ((int)(PlayerPrefs.GetFloat("T2_LOGO")));
			if (((selectedLogo == 0)))
			{
				logo1Color = Logo1.guiTexture.color;
				logo1Color.a = 0;
				Logo1.guiTexture.color = logo1Color;
			}
			if (((selectedLogo == 1)))
			{
				logo2Color = Logo2.guiTexture.color;
				logo2Color.a = 0;
				Logo2.guiTexture.color = logo2Color;
			}
			T2Icon.texture = PlayerTwoIcon[selectedLogo];
			Logo1.texture = T2_logo1;
			Logo2.texture = T2_logo2;
		}
		if (((GLOBAL.selectedTeamReg == "RT3")))
		{
			textFieldString = PlayerPrefs.GetString("T3_NAME");
			if (((textFieldString != String.Empty)))
			{
				GuiNameT3.text = textFieldString;
			}
			else
			{
				textFieldString = String.Empty;
			}
			lastLogo = ((int)(PlayerPrefs.GetFloat("T3_LOGO")));
			selectedLogo = ((int)(PlayerPrefs.GetFloat("T3_LOGO")));
			if (((selectedLogo == 0)))
			{
				logo1Color = Logo1.guiTexture.color;
				logo1Color.a = 0;
				Logo1.guiTexture.color = logo1Color;
			}
			if (((selectedLogo == 1)))
			{
				logo2Color = Logo2.guiTexture.color;
				logo2Color.a = 0;
				Logo2.guiTexture.color = logo2Color;
			}
			T3Icon.texture = PlayerThreeIcon[selectedLogo];
			Logo1.texture = T3_logo1;
			Logo2.texture = T3_logo2;
		}
		if (((GLOBAL.selectedTeamReg == "RT4")))
		{
			textFieldString = PlayerPrefs.GetString("T4_NAME");
			if (((textFieldString != String.Empty)))
			{
				GuiNameT4.text = textFieldString;
			}
			else
			{
				textFieldString = String.Empty;
			}
			lastLogo = ((int)(PlayerPrefs.GetFloat("T4_LOGO")));
			selectedLogo = ((int)(PlayerPrefs.GetFloat("T4_LOGO")));
			if (((selectedLogo == 0)))
			{
				logo1Color = Logo1.guiTexture.color;
				logo1Color.a = 0;
				Logo1.guiTexture.color = logo1Color;
			}
			if (((selectedLogo == 1)))
			{
				logo2Color = Logo2.guiTexture.color;
				logo2Color.a = 0;
				Logo2.guiTexture.color = logo2Color;
			}
			T4Icon.texture = PlayerFourIcon[selectedLogo];
			Logo1.texture = T4_logo1;
			Logo2.texture = T4_logo2;
		}
	}

	public virtual void OnGUI()
	{
		if (((status == true)))
		{
			GUI.skin = mySkin;
			GUI.SetNextControlName("usernameField");
			textFieldString = GUI.TextField(new Rect(494f, 179f, 348f, 34f), textFieldString);
			// The first empty-label button at a fixed pixel rect saves through saveUser.
			if (((GUI.Button(new Rect(775f, 309f, 80f, 35f), String.Empty) != false)))
			{
				saveUser();
			}
			// The second button drops the previewed logo by restoring lastLogo to the icon and
			// PlayerPrefs. The typed name is not stored.
			if (((GUI.Button(new Rect(680f, 309f, 80f, 35f), String.Empty) != false)))
			{
				if (((GLOBAL.selectedTeamReg == "RT1")))
				{
					T1Icon.texture = PlayerOneIcon[lastLogo];
					PlayerPrefs.SetFloat("T1_LOGO", lastLogo);
				}
				if (((GLOBAL.selectedTeamReg == "RT2")))
				{
					T2Icon.texture = PlayerTwoIcon[lastLogo];
					PlayerPrefs.SetFloat("T2_LOGO", lastLogo);
				}
				if (((GLOBAL.selectedTeamReg == "RT3")))
				{
					T3Icon.texture = PlayerThreeIcon[lastLogo];
					PlayerPrefs.SetFloat("T3_LOGO", lastLogo);
				}
				if (((GLOBAL.selectedTeamReg == "RT4")))
				{
					T4Icon.texture = PlayerFourIcon[lastLogo];
					PlayerPrefs.SetFloat("T4_LOGO", lastLogo);
				}
				// With the selection cleared, the per-team branches in the rest of this pass, and
				// in saveUser, match nothing until a team is chosen again.
				GLOBAL.selectedTeamReg = String.Empty;
				animation.Play("userRegClose");
			}
			// With no touch ending this frame, tapPosition stays at (0, 0) and that point is still
			// hit-tested. For an ended touch, x is shifted left by 256 pixels. For example, a
			// touch at x 600 is tested at x 344.
			Vector2 tapPosition = default(Vector2);
			if (((Input.touchCount > 0) && ((Input.GetTouch(0).phase == TouchPhase.Ended))))
			{
				Touch touch = Input.GetTouch(0);
				tapPosition = new Vector2((touch.position.x - 256), touch.position.y);
			}
			// A tap on Logo1 selects index 0 and updates only the team icon as a preview. Nothing
			// is written to PlayerPrefs until saveUser.
			if (((Logo1.HitTest(tapPosition, mainCamera.camera) != false)))
			{
				Color logo1Color = Logo1.guiTexture.color;
				logo1Color.a = 0;
				Logo1.guiTexture.color = logo1Color;
				Color logo2Color = Logo2.guiTexture.color;
				logo2Color.a = 0.5f;
				Logo2.guiTexture.color = logo2Color;
				selectedLogo = 0;
				if (((GLOBAL.selectedTeamReg == "RT1")))
				{
					T1Icon.texture = PlayerOneIcon[selectedLogo];
				}
				if (((GLOBAL.selectedTeamReg == "RT2")))
				{
					T2Icon.texture = PlayerTwoIcon[selectedLogo];
				}
				if (((GLOBAL.selectedTeamReg == "RT3")))
				{
					T3Icon.texture = PlayerThreeIcon[selectedLogo];
				}
				if (((GLOBAL.selectedTeamReg == "RT4")))
				{
					T4Icon.texture = PlayerFourIcon[selectedLogo];
				}
			}
			// A tap on Logo2 selects index 1, with the transparency values swapped from the Logo1
			// case.
			if (((Logo2.HitTest(tapPosition, mainCamera.camera) != false)))
			{
				Color logo1Color = Logo1.guiTexture.color;
				logo1Color.a = 0.5f;
				Logo1.guiTexture.color = logo1Color;
				Color logo2Color = Logo2.guiTexture.color;
				logo2Color.a = 0;
				Logo2.guiTexture.color = logo2Color;
				selectedLogo = 1;
				if (((GLOBAL.selectedTeamReg == "RT1")))
				{
					T1Icon.texture = PlayerOneIcon[selectedLogo];
				}
				if (((GLOBAL.selectedTeamReg == "RT2")))
				{
					T2Icon.texture = PlayerTwoIcon[selectedLogo];
				}
				if (((GLOBAL.selectedTeamReg == "RT3")))
				{
					T3Icon.texture = PlayerThreeIcon[selectedLogo];
				}
				if (((GLOBAL.selectedTeamReg == "RT4")))
				{
					T4Icon.texture = PlayerFourIcon[selectedLogo];
				}
			}
		}
	}

	/// <summary>
	/// An empty name leaves the stored name and label unchanged, but the logo index is stored on
	/// every save. The matching newStone texture becomes that team's GLOBAL stone icon.
	/// </summary>
	public virtual void saveUser()
	{
		if (((GLOBAL.selectedTeamReg == "RT1")))
		{
			if (((textFieldString != String.Empty)))
			{
				PlayerPrefs.SetString("T1_NAME", textFieldString);
				GuiNameT1.text = textFieldString;
			}
			PlayerPrefs.SetFloat("T1_LOGO", selectedLogo);
			T1Icon.texture = PlayerOneIcon[selectedLogo];
			GLOBAL.newStoneAceIcon = newStoneAce[selectedLogo];
		}
		if (((GLOBAL.selectedTeamReg == "RT2")))
		{
			if (((textFieldString != String.Empty)))
			{
				PlayerPrefs.SetString("T2_NAME", textFieldString);
				GuiNameT2.text = textFieldString;
			}
			PlayerPrefs.SetFloat("T2_LOGO", selectedLogo);
			T2Icon.texture = PlayerTwoIcon[selectedLogo];
			GLOBAL.newStoneCharlieIcon = newStoneCharlie[selectedLogo];
		}
		if (((GLOBAL.selectedTeamReg == "RT3")))
		{
			if (((textFieldString != String.Empty)))
			{
				PlayerPrefs.SetString("T3_NAME", textFieldString);
				GuiNameT3.text = textFieldString;
			}
			PlayerPrefs.SetFloat("T3_LOGO", selectedLogo);
			T3Icon.texture = PlayerThreeIcon[selectedLogo];
			GLOBAL.newStoneDuffIcon = newStoneDuff[selectedLogo];
		}
		if (((GLOBAL.selectedTeamReg == "RT4")))
		{
			if (((textFieldString != String.Empty)))
			{
				PlayerPrefs.SetString("T4_NAME", textFieldString);
				GuiNameT4.text = textFieldString;
			}
			PlayerPrefs.SetFloat("T4_LOGO", selectedLogo);
			T4Icon.texture = PlayerFourIcon[selectedLogo];
			GLOBAL.newStoneBakerIcon = newStoneBaker[selectedLogo];
		}
		GLOBAL.selectedTeamReg = String.Empty;
		animation.Play("userRegClose");
	}

	public virtual void hideUserReg()
	{
		// Deactivates denne together with its children.
		denne.SetActiveRecursively(false);
	}

	public virtual void ShowInputField()
	{
		status = true;
	}

	public virtual void HideInputField()
	{
		status = false;
	}

	public virtual void Main()
	{
	}
}
