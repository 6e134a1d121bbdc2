using UnityEngine;

// A circle of a volution entrance: starts big and shrinks into the cell while it drifts down and fades, then destroys itself.
public class VolutionInCircleScript : MonoBehaviour {
	private UISprite _sprite;
	private float _size = CubeVolutionObj.VOLUTION_IN_START_SIZE;
	
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.depth = CubeVolutionObj.SPRITE_DEPTH;
		_sprite.color = (transform.parent.GetComponent(typeof(CubeVolutionObj)) as CubeVolutionObj).inColor;
		transform.localScale = new Vector3(_size, _size, 1);
	}
	
	void Update () {
		_size -= CubeVolutionObj.VOLUTION_IN_SCALE_SPEED * Time.deltaTime;
		_sprite.alpha -= CubeVolutionObj.ALPHA_SPEED * Time.deltaTime;
		if (_size <= 0 || _sprite.alpha <= 0) {
			Destroy(gameObject);
			return;
		}
		transform.localScale = new Vector3(_size, _size, 1);
		transform.localPosition -= new Vector3(0, CubeVolutionObj.Y_SPEED * Time.deltaTime, 0);
	}
}
