using UnityEngine;

public class LevelVO {

	private int level;
	private string image;
	private string name;
	private string description;
	private bool unlock;
	private bool pass;
	private int attackGap;

	public int Level            // Property
	{
		get { return this.level; }   // get method
		set { this.level = value; }  // set method
	}

	public string Image            // Property
	{
		get { return this.image; }   // get method
		set { this.image = value; }  // set method
	}

	public string Name            // Property
	{
		get { return this.name; }   // get method
		set { this.name = value; }  // set method
	}

	public string Description            // Property
	{
		get { return this.description; }   // get method
		set { this.description = value; }  // set method
	}

	public bool Unlock            // Property
	{
		get { return this.unlock; }   // get method
		set { this.unlock = value; }  // set method
	}

	public bool Pass            // Property
	{
		get { return this.pass; }   // get method
		set { this.pass = value; }  // set method
	}

	public int AttackGap            // Property
	{
		get { return this.attackGap; }   // get method
		set { this.attackGap = value; }  // set method
	}

}
