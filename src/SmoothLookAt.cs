/*
 * In each LateUpdate, while MatchLogic.Instance.IsActive is true, turns this object toward a
 * target, either easing with Slerp or snapping at once.
 */
using UnityEngine;

[AddComponentMenu ("Camera-Control/Smooth Look At CS")]
public class SmoothLookAt : MonoBehaviour {
	public Transform target;
	Transform _myTransform;

	public float damping = 6.0f;
	public bool smooth = true;


void Awake ()
{
	// Caches the transform once for use in every LateUpdate.
	_myTransform = transform;
}
	
	
void  LateUpdate () 
{
	if (target && MatchLogic.Instance.IsActive)
	{
		if (smooth)
		{
			var rotation =  Quaternion.LookRotation(target.position - _myTransform.position);
			// The factor deltaTime*damping scales the turn by frame time; for example, damping 6
			// at 60 fps covers 10% of the remaining angle each frame.
			_myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
		}
		else
		{
			// Snaps at once, turning the local +Z axis toward the target.
			_myTransform.rotation = Quaternion.FromToRotation(Vector3.forward, 
			(new Vector3(target.position.x, target.position.y, target.position.z)- _myTransform.position).normalized);

		}
	}

} 
	
}
