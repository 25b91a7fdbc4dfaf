/*
 * Drives one path marker's two cube renderers from a three-valued state: hidden, or shown with red
 * or green materials taken from PathManagerNew. Every frame it pushes the manager's uvScaleValue
 * into the UV cube material's tiling. While the marker is green, a collider on the PlayerCar layer
 * entering its trigger reports pathIndex to the manager and plays a sound. PathManager must be
 * assigned before Update runs or a shown state is set.
 */
using UnityEngine;

public class PathPointNew : MonoBehaviour {

    public int	pathIndex;

    public Transform	cubeDown;
    public Transform	cubeUV;

    private	PathManagerNew	pathManager;
    public PathManagerNew PathManager
    {
        get { return this.pathManager; } set { this.pathManager = value; }
    }

    private PathPointState pathPointState;
    public PathPointState PathPointState
    {
        get { return this.pathPointState; }
        set { this.ReplacePathPointState(value); }
    }

    /// <summary>
    /// sharedMaterial is the material asset itself, so this retiles every renderer using that
    /// material, not just this marker.
    /// </summary>
    void Update()
    {
        SetTextureScale(this.cubeUV.GetComponent<Renderer>().sharedMaterial ,this.pathManager.uvScaleValue);
    }

    /// <summary>
    /// The state is stored before the visuals change, so OnTriggerEnter sees the new value at once.
    /// A value outside the three cases is stored but leaves the renderers as they were.
    /// </summary>
    public void ReplacePathPointState(PathPointState state)
    {
        pathPointState = state;
        switch (state)
        {
            case PathPointState.Hidden:
                SetHidden();
                break;
            case PathPointState.ShowAndDisabled:
                SetShowAndDisabled();
                break;
            case PathPointState.ShowAndEnabled:
                SetShowAndEnabled();
                break;
        }
    }

    /// <summary>
    /// Only the renderers are turned off and the collider stays active, so triggers still arrive
    /// and are filtered by the state check instead.
    /// </summary>
    private void SetHidden()
    {
        this.cubeDown.GetComponent<Renderer>().enabled = false;
        this.cubeUV.GetComponent<Renderer>().enabled = false;
    }
    private void SetShowAndEnabled()
    {
        this.cubeDown.GetComponent<Renderer>().sharedMaterial = this.pathManager.GreenDown_Material;
        this.cubeUV.GetComponent<Renderer>().sharedMaterial = this.pathManager.GreenUV_Material;
        this.cubeDown.GetComponent<Renderer>().enabled = true;
        this.cubeUV.GetComponent<Renderer>().enabled = true;
    }
    private void SetShowAndDisabled()
    {
        this.cubeDown.GetComponent<Renderer>().sharedMaterial = this.pathManager.RedDown_Material;
        this.cubeUV.GetComponent<Renderer>().sharedMaterial = this.pathManager.RedUV_Material;
        this.cubeDown.GetComponent<Renderer>().enabled = true;
        this.cubeUV.GetComponent<Renderer>().enabled = true;
    }
    public void SetTextureScale(Material material,float scale)
    {
        // The horizontal scale stays at 1.
        material.SetTextureScale("_MainTex",new Vector2(1,scale));

    }

    void OnTriggerEnter(Collider other)
    {
        // Hidden and red markers ignore the car; only the green state counts a pass.
        if(this.pathPointState == PathPointState.ShowAndEnabled)
            if (other.gameObject.layer == LayerMask.NameToLayer("PlayerCar"))
            {
                this.pathManager.sendInformation(this.pathIndex);

                SoundControl.instance.PlaySound(SoundEnum.TeachOut);
            }
    }

}
