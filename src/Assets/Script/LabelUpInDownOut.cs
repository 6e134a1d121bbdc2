using UnityEngine;

// A label that comes in, stays and falls out (UpInDownOut).
public class LabelUpInDownOut : UpInDownOut
{
	public string LabelText = "";
	
	/// <summary>
	/// Start runs after Instantiate returns, so LabelText assigned then still applies.
	/// </summary>
	protected override void Start ()
	{
		(GetComponent(typeof(UILabel)) as UILabel).text = LabelText;
		base.Start();
	}
}
