using UnityEngine;

// Control Freak's demo bullet. GunCS keeps a bulletPrefab of this type but fires ModeController's
// pooled Bullet instead.
public class BulletCS : MonoBehaviour
{
}
