// Stands in for the Android Native plugin's runtime permissions (AN_Permission, PermissionsManager). This is not an Android device: nothing is granted.
public enum AN_Permission
{
    READ_PHONE_STATE
}

public class PermissionsManager
{
    public static bool IsPermissionGranted(AN_Permission permission) { return false; }
}
