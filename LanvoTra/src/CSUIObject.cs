/*
 * Pins this object's UI position to a building's base point. SetKeyValue looks up that point's X
 * and Y for a key, and LateUpdate converts it every frame through the main camera into a position
 * under the UI root.
 */
using UnityEngine;

public class CSUIObject : MonoBehaviour
{
	private UIRoot _root = null;
	public void Start( )
	{ 
		_root = TSingleton< CS2DAssetManager >.Instance.UIMainRoot.GetComponent< UIRoot >( ) ;
		_camera = TSingleton< CSCameraManager >.Instance._MainCamera ;
	}
	
	void OnDestroy()
	{
		_root = null;
		_camera = null;
	}

	UnityEngine.Camera _camera = null;
	long mKeyValue;
	Vector3 mBldPos = Vector3.zero;
	public void SetKeyValue( long keyValue )
	{
		mKeyValue = keyValue;
		long XPos = CSVDataParser.Instance.GetCSVIntData( "GaBldgList", "GA_BLD_BASE_XPOS", keyValue );
		long YPos = CSVDataParser.Instance.GetCSVIntData( "GaBldgList", "GA_BLD_BASE_YPOS", keyValue );

		mBldPos = new Vector3( (float)XPos, (float)YPos, 0  );
	}
    
	public void LateUpdate()
    {	
        // Keys of zero or below, including the unset default, leave the object where it is.
        if (0 >= mKeyValue)
            return;

        if(_root != null && _camera != null)
            transform.localPosition = TSingleton<CSUtilManager>.Instance.GetWorldToScreenPosition(_root, _camera, mBldPos);
    }
}
