/*
 * Builds one pooled frame per featured entry. Each frame is named after the prefab with a
 * four-digit number counted from 1, loads its image asynchronously into its UITexture, and is
 * stored in switchObject's array. Change then activates one frame by index.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;

public class GachaFrameInformation : MonoBehaviour {
	
	[SerializeField]
	private SimplePoolManager	pool;
	
	[SerializeField]
	private SwitchObject		switchObject;
	
	public void Init(GachaMasterViewModel gachaMaster, int index = 0) {
		switchObject.objects = new GameObject[gachaMaster.GachaFeaturedMasters.Length];
		
		for (int i = 0; i < gachaMaster.GachaFeaturedMasters.Length; i++) {
			GameObject o = pool.Spawn();
			o.transform.localScale = Vector3.one;
			o.transform.localPosition = Vector3.zero;
			// For i = 0 the suffix is "0001", for i = 11 it is "0012".
			o.name = pool.pooledPrefab.name + string.Format("{0:0000}", i + 1);
			
			UITexture uiTexture = o.GetComponent<UITexture>();
			Singleton<AsyncImageDownload>.Instance.SetAsyncImage(gachaMaster.GachaFeaturedMasters[i].ImageUrl, uiTexture, null);
			
			switchObject.objects[i] = o;
		}
	}
	
	public void Change(int index) {
		// The index maps one-to-one to the featured entries in the order they were spawned.
		switchObject.SetActive(index);
	}	
}
