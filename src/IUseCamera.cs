/*
 * Contract for objects rendered through a camera, set explicitly or by a default.
 */
using UnityEngine;

public interface IUseCamera
{
	void SetCamera();

	void SetCamera( Camera c );
	
	Camera RenderCamera{
		get;
		set;
	}
}
