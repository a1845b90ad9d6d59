/*
 * Lets a selected object be dragged with the mouse and snapped onto a grid of tiles. With no
 * target, releasing the left button over the "Object" layer remembers the root of the object hit,
 * and MoveObject then makes it the target. While a target exists, holding the left button casts a
 * ray from the 3D camera through the cursor, and each time it lands on a new position, move snaps
 * the target to the grid there. Camera3D is set only through Set3DCamera, so that call must come
 * before any click is handled.
 */
using UnityEngine;
using System.Collections;

public class Placement : MonoBehaviour
{
    protected Ray ray;
    protected RaycastHit hit;
    private bool IsDrag;
    public GameObject TargetObject;
    private GameObject tempGameObject;
    private int LayerMask_Object;
    private int LayerMask_Tile;

    private Camera Camera3D;

    private enum Orientation
    {
        Horizontal,
        Vertical
    }
    
    private Orientation gridOrientation;
    
    private bool allowDiagonals = false;
    private bool correctDiagonalSpeed = true;
    
    private Vector2 input;
    private Vector3 Pos3D = Vector3.zero;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private float t;
    private float moveSpeed = 3f;
    private float gridSize = 1f;

    private float factor;

    void Start()
    {
        // Layer masks are bit masks: layer n becomes 1 << n, so layer 8 gives 256.
        LayerMask_Object = 1 << LayerMask.NameToLayer("Object");
        LayerMask_Tile = 1 << LayerMask.NameToLayer("Tile");
    }


    public void Set3DCamera(Camera a_Camera3D)
    {
        Camera3D = a_Camera3D;
    }
    


    public GameObject GetSelectObject(GameObject a_SelectedBuilding)
    {
        Vector3 pickPosition = GetPickPos();
        // The building passed in becomes the drag target, so Update starts handling drags for it
        // on the next frame.
        TargetObject = a_SelectedBuilding;

        if (TargetObject != null)
        {
            return TargetObject;
        }
        else
        {
            return null;
        }

    }



    private Vector3 GetPickPos()
    {
        Vector3 GetPickPos = Vector3.zero;
        
        Transform cameraTransform = Camera3D.transform;
        // Casts along the camera's forward direction rather than through the cursor, up to 500
        // units; on a miss the zero vector is returned.
        if (Physics.Raycast(cameraTransform.position, cameraTransform.forward, out hit, 500f))
        {
            Debug.Log(hit.transform.name);
            GetPickPos = hit.transform.position;
            return GetPickPos;
        }
        else
        {
            return GetPickPos;
        }
    }

    public void DeSelect()
    {
        if (TargetObject != null)
        {
            TargetObject = null;
        }
    }

    public void MoveObject()
    {
        if (tempGameObject != null)
        {
            // Makes the object remembered by the last click in Update the drag target; if nothing
            // is remembered, the current target is kept.
            TargetObject = tempGameObject;
        }
    }

    void Update()
    {

        if (TargetObject != null)
        {
            // IsDrag stays true from press to release, so the snapping below runs on every frame
            // while the button is held.
            if (Input.GetMouseButtonDown(0))
            {
                IsDrag = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                IsDrag = false;
            }

            if (IsDrag == false) { return; }
                
            ray = Camera3D.ScreenPointToRay(Input.mousePosition);
            // The inverted mask hits every layer except Object, so objects on that layer do not
            // block the ray to the tiles beneath.
            if (Physics.Raycast(ray, out hit, 500f, ~(1 << LayerMask.NameToLayer("Object"))))
            {
                // Pos3D keeps the last hit position, so a new coroutine starts only when the
                // cursor reaches a different position.
                if (Pos3D.Equals(hit.transform.position))
                {
                    return;
                }
                Pos3D = hit.transform.position;


                
                StartCoroutine(move(hit.transform));
  

            }
        }

        else
        {
            
            if (Input.GetMouseButtonUp(0))
            {
                ray = Camera3D.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, LayerMask_Object))
                {
                    // Only non-Tile hits are remembered, and the root is used so that a click on a
                    // child part selects the whole hierarchy.
                    if (hit.transform.tag.Equals("Tile"))
                    {
                        return;
                    }
                    else
                    {
                        tempGameObject = hit.transform.root.gameObject;
                        return;
                    }
                }

            }

        }
    }

    


    /// <summary>
    /// Snaps TargetObject to the grid point nearest the given transform, keeping that transform's
    /// y; a target without a Renderer stays where it is.
    /// </summary>
    public IEnumerator move(Transform transform)
    {
        if (TargetObject.GetComponent<Renderer>() != null)
        {
            Bounds colliderBounds = TargetObject.GetComponent<Renderer>().bounds;

            Vector3 Posextents = colliderBounds.extents;
            Vector3 Posextents2 = TargetObject.GetComponent<MeshFilter>().mesh.bounds.extents;

            Debug.Log("Posextents = x, z " + Posextents2.x.ToString() + " : " + Posextents2.z.ToString());
            float Posx = 0f;
            float PosZ = 0f;

            // Extents are half sizes, so z*2 is the full depth, and this depth alone decides both
            // axes: a depth of 2 puts x=3.4 at 3.5, while a depth of 1 or 1.5 puts it at 3.
            if (Posextents.z * 2 % 2 == 0)
            {
                Posx = (Mathf.Round(transform.position.x / gridSize) * gridSize) + (gridSize / 2f);
                PosZ = (Mathf.Round(transform.position.z / gridSize) * gridSize) + (gridSize / 2f);
            }
            else
            {
                Posx = (Mathf.Round(transform.position.x / gridSize) * gridSize);
                PosZ = (Mathf.Round(transform.position.z / gridSize) * gridSize);
            }
            
            TargetObject.transform.position = new Vector3(Posx, transform.position.y, PosZ);
            
        }

        // Unity runs the code before the first yield at once inside StartCoroutine, so the snap
        // happens in the same frame.
        yield return 0;
    }
}
