/*
 * Declares delegates for asset loading and GUID-to-path lookup, plus the contract for a sprite's
 * mesh, which exposes its geometry, texture and material and rebuilds vertices, UVs and colors on
 * demand.
 */
using UnityEngine;
using System;

public delegate UnityEngine.Object LoadAssetDelegate( string path, Type type );
public delegate string PathFromGUIDDelegate( string guid );

public interface ISpriteMesh
{
	SpriteRoot sprite{
		get;
		set;
	}
	
	Texture texture{
		get;
	}
	
	Material material{
		get;
	}
	
	Vector3[] vertices{
		get;
	}
	
	Vector2[] uvs{
		get;
	}

    void Init();
    void UpdateVerts();
    void UpdateUVs();
    void UpdateColors( Color color );
    
    void Hide( bool tf );
	
	bool IsHidden();
}
