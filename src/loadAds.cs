/*
 * Keeps the renderer hidden while an image downloads from url; on success it shows the image as
 * the material's main texture, and on any error it destroys the whole object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class loadAds : MonoBehaviour {
    Renderer renderSelf;
    public string url = "http://ads-host.example/ads/ads.png";
	
	void Start () {
		renderSelf=GetComponent<Renderer>();
		renderSelf.enabled=false;

		StartCoroutine(loadAdsByUrl());
	}
	
	IEnumerator loadAdsByUrl(){
		WWW www=new WWW(url);
		yield return www;
		if(www.error==null)
		{		
			renderSelf.enabled=true;
			renderSelf.material.mainTexture=www.texture;
		}
		else
		{
			Destroy(gameObject);
		}

	}

}
