/*
 * Gives the sprite a random entry of images on Awake; images must not be empty.
 */
using UnityEngine;

public class CommonAsteroid : MonoBehaviour {

	public Sprite [] images;

	protected void Awake(){
		GetComponent<SpriteRenderer>().sprite = images[Random.Range(0,images.Length)];
	}
}
