/*
 * Shows the equipped radar and binocular displays by reading the stored equipment choices in
 * UserPrefs and activating the matching scene objects. toggleBinocolar is the entry point: it
 * flips a showing flag and applies the equipped binocular's zoom settings and objects. During
 * mission 2 it also starts a self-rescheduling blink of the binocular sprite, which the next
 * toggle stops.
 */
using UnityEngine;

public class RadarController : MonoBehaviour
{
    private bool isBinocoluarShowing;
    public BlinkSprite bino;
    public UISprite binoSprite;
    private bool disAbleBlink;
    public bool isBlinked;
    public GameObject binocolorSprite, binocolorInfo, binocolorZoomController, radarAcurate, radarAdvance;

    public enum RADAR_DEVICES
    {
        BEEP_DISTANCE,
        BEEP_DISTANCE_DIRECTION,
        ADVANCE
    }

    public enum BINOCOLAR_DEVICES
    {
        BASIC,
        ADCANCE
    }

    public void AnimateDistanceMeter()
    {
        if (radarAdvance)
        {
            // Grows the object to 1.1 scale over one second and then repeats.
            iTween.ScaleTo(radarAdvance, iTween.Hash(new object[] { "x", 1.1f, "y", 1.1f, "time", 1, "looptype", iTween.LoopType.loop }));
        }
    }

    public void ActiveEquipedRadar()
    {
        // GetHashCode on these enums yields their integer values. The two beep radars (0 and 1)
        // share radarAdvance, while ADVANCE (2) uses radarAcurate and hides the 3D arrow.
        if (UserPrefs.EquipedRadar == RADAR_DEVICES.BEEP_DISTANCE.GetHashCode() || UserPrefs.EquipedRadar == RADAR_DEVICES.BEEP_DISTANCE_DIRECTION.GetHashCode())
        {
            radarAdvance.SetActive(true);
        }
        else if (UserPrefs.EquipedRadar == RADAR_DEVICES.ADVANCE.GetHashCode())
        {
            radarAcurate.SetActive(true);
            GameObject arrow = GameObject.FindWithTag("Arrow3D");
            if (arrow)
            {
                arrow.SetActive(false);
            }
        }
    }

    private void ActiveEquipedBinocolar()
    {
        if (UserPrefs.EquipedBinocolar == BINOCOLAR_DEVICES.BASIC.GetHashCode())
        {
            UserPrefs.isBinocolarZoomEnabled = true;
            // Only the basic binocular resets zoom to the default. The advance one keeps the
            // stored zoom and also enables the zoom controller.
            UserPrefs.BinocolarZoomValue = UserPrefs.BinocolarDefaultZoomValue;
            ActivateBasicBinocolar();         
        }
        else if (UserPrefs.EquipedBinocolar == BINOCOLAR_DEVICES.ADCANCE.GetHashCode())
        {
            UserPrefs.isBinocolarZoomEnabled = true;
            ActivateAdvanceBinocolar();
        }
    }

    public bool toggleBinocolar()
    {
        if (!this.isBinocoluarShowing)
        {
            this.isBinocoluarShowing = true;
            this.ActiveEquipedBinocolar();
        }
        else
        {
           
            UserPrefs.isBinocolarZoomEnabled = false;
            this.isBinocoluarShowing = false;
            this.DeactivateBasicBinocolar();
        }

        // The blink starts only while isBlinked is false. Any later toggle sets disAbleBlink,
        // which ends the loop on its next half-second tick.
        if (UserPrefs.currentMissionNo == 2 && ! isBlinked)
        {
            this.isBlinked = true;
            this.Invoke("blink", 0.5f);
        } else if (this.isBlinked)
        {
            this.disAbleBlink = true;
        }

        return this.isBinocoluarShowing;
    }

    private void blink()
    {
        this.binoSprite.enabled = !this.binoSprite.enabled;
        if (!disAbleBlink)
        {
            this.Invoke("blink", 0.5f);
        } else
        {
            // Ends the blink with the sprite visible, whatever state the last flip left it in.
            this.binoSprite.enabled = true;
        }
    }

    public void ActivateBasicBinocolar()
    {
        binocolorSprite.SetActive(true);
        binocolorInfo.SetActive(true);        
    }

    public void DeactivateBasicBinocolar()
    {

        binocolorSprite.SetActive(false);
        binocolorInfo.SetActive(false);
        binocolorZoomController.SetActive(false);        
    }

    public void ActivateAdvanceBinocolar()
    {
        binocolorSprite.SetActive(true);
        binocolorInfo.SetActive(true);
        binocolorZoomController.SetActive(true);
    }
}
