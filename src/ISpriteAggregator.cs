/*
 * Declares delegates for loading assets and mapping between paths, GUIDs and assets, plus a
 * contract for gathering source textures and sprite frames by way of callbacks passed to
 * Aggregate.
 */
using UnityEngine;
using System;

public delegate UnityEngine.Object AssetLoaderDelegate( string path, Type type );
public delegate string GUIDFromPathDelegate( string path );
public delegate string GetAssetPathDelegate( UnityEngine.Object asset );

public interface ISpriteAggregator
{
    void Aggregate( PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid );
	
	Texture2D[] SourceTextures{ get; }
	CSpriteFrame[] SpriteFrames{ get; }
}
