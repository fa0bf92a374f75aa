/*
 * Holds an animation clip with its optional audio clip and asset type, and counts every
 * construction in a shared static counter.
 */
using UnityEngine;

public class AniItem {
	public static int index=0;
	public AnimationClip aniClip;
	public AudioClip audioClip = null;
	public AssetType assetType;
	public string assetPath;

	public AniItem( AnimationClip aniClip,AudioClip audioClip,AssetType assetType ){
		// Counts constructions across all instances, not per item.
		AniItem.index++;
		this.aniClip = aniClip;
		this.audioClip = audioClip;
		this.assetType = assetType;
	}

	public override string ToString(){
		// aniClip must be non-null here; a null audioClip prints as an empty name.
		return string.Format("[AniItem] {0}, {1}, {2}", aniClip.name, 
		                     ( audioClip != null ) ? audioClip.name : string.Empty,
		                     assetType );
	}
}	
