using UnityEngine;

// A circle of a volution exit: grows out of the cell while it drifts down and fades, then destroys itself.
public class VolutionOutCircleScript : MonoBehaviour {
	private UISprite _sprite;
	private float _size;
	
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.depth = CubeVolutionObj.SPRITE_DEPTH;
		_sprite.color = (transform.parent.GetComponent(typeof(CubeVolutionObj)) as CubeVolutionObj).outColor;
		transform.localScale = new Vector3(0, 0, 1);
	}
	
	void Update () {
		_size += CubeVolutionObj.VOLUTION_OUT_SCALE_SPEED * Time.deltaTime;
		_sprite.alpha -= CubeVolutionObj.ALPHA_SPEED * Time.deltaTime;
		if (_sprite.alpha <= 0) {
			Destroy(gameObject);
			return;
		}
		transform.localScale = new Vector3(_size, _size, 1);
		transform.localPosition -= new Vector3(0, CubeVolutionObj.Y_SPEED * Time.deltaTime, 0);
	}
}
