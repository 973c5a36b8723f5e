/*
 * Recenters a draggable UI camera when the component is enabled and when drag momentum ends. The
 * target lines the first cell of a UIGrid found under this object's parent up with the view's top
 * edge while keeping the view's horizontal centre. The first Recenter looks up its dependencies
 * and subscribes to the drag notification. Starting the spring disables the component, so later
 * drag ends do nothing until it is enabled again, and enabling it runs OnEnable and recenters.
 */
using UnityEngine;

[RequireComponent(typeof(UIDraggableCamera))]
[AddComponentMenu("NGUI/Interaction/Center On Child For DraggableCamera")]
public class UICenterOnChildForDraggableCamera : MonoBehaviour
{
	public float springStrength = 100f;
	public SpringPosition.OnFinished onFinished;

    private GameObject mCenteredObject;
	private Camera mCam;
	private UIDraggableCamera mDragableCam;
	private UIDragMomentumNotify mDragNotify;
	private UIGrid mGrid;

    /// <summary>
    /// Game object that was centered after the drag operation stopped.
    /// </summary>

    public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable ()
	{
	    Recenter ();
	}

	void OnDragFinished()
	{
		if (enabled) Recenter();
	}

    public void Recenter()
    {
        // Lookup and subscription run only while both cached references are empty, so repeated
        // calls do not add duplicate drag handlers.
        if ( !mCam && !mDragableCam )
        {
            mCam = this.GetComponent( "Camera" ) as Camera;
            mDragableCam = this.GetComponent( "UIDraggableCamera" ) as UIDraggableCamera;
            mDragNotify = this.GetComponent( "UIDragMomentumNotify" ) as UIDragMomentumNotify;
            mGrid = transform.parent.GetComponentInChildren( typeof( UIGrid ) ) as UIGrid;

            if ( !mCam || !mDragableCam || !mDragNotify || !mGrid )
            {
                Debug.LogWarning( GetType() + " requires " + typeof( UIDraggableCamera ) + " in the same object in order to work", this );
                enabled = false;
                return;
            }
			
            mDragNotify.onNotify += new UIDragMomentumNotify.OnNotify( OnDragFinished);
        }

        Rect cameraViewRect = NGUIToolsEx.GetViewWorldRange( mCam, Vector2.zero );

        Vector2 center = cameraViewRect.center;
        Vector3 target = center;

        // Remaining drag momentum is cleared before the spring starts.
        mDragableCam.currentMomentum = Vector2.zero;
        Vector3 offset = new Vector3( cameraViewRect.xMin, cameraViewRect.yMax, 0);


        // An empty grid returns here after momentum is cleared, leaving centeredObject unchanged
        // and the component enabled.
        if ( mGrid.transform.childCount == 0 )
            return;

        Transform firstChild = mGrid.transform.GetChild( 0 );
        if ( firstChild != null )
        {
            mCenteredObject = firstChild.gameObject;
            Vector3 cen = firstChild.localPosition;
            // Half the cell height moves from the child's position to its cell edge; with
            // cellHeight 100 the point rises by 50.
            cen.y += mGrid.cellHeight / 2f;
            Vector3 ttarget = mGrid.transform.TransformPoint( cen );
            Vector3 wtarget = mGrid.transform.parent.InverseTransformPoint( target );
            Vector3 woffset = ttarget - offset;
            Vector3 wworldTarget = transform.InverseTransformPoint( woffset );
            // Only y comes from the gap between that cell edge and the view's top-left corner; x
            // and z keep the current view centre.
            Vector3 wlocaltarget1 = new Vector3( wtarget.x, wworldTarget.y, wtarget.z );

            SpringPosition sp = SpringPosition.Begin( mCam.gameObject, wlocaltarget1, springStrength );
            sp.onFinished = onFinished;
            sp.ignoreTimeScale = true;
            sp.worldSpace = false;
            // Disabling here stops OnDragFinished from recentering again until the component is
            // re-enabled.
            enabled = false;
        }
        else
        {
            mCenteredObject = null;
        }
    }
}
