/// <summary>
/// The heroes of the battle layer: how many there are (ids 1..count) and what each costs to unlock.
/// </summary>
public class HeroManager
{
	private static HeroManager _instance;
	
	// CharacterManager's record holds 26 predefined characters
	private const int HERO_COUNT = 26;
	// the first heroes are unlocked from the start, the others cost corns
	private const int FREE_HERO_COUNT = 5;
	private const int HERO_PRICE_STEP = 500;
	
	public static HeroManager GetInstance()
	{
		if(_instance == null)
		{
			_instance = new HeroManager();
		}
		return _instance;
	}
	
	public int GetHeroCount()
	{
		return HERO_COUNT;
	}
	
	/// <summary>
	/// Ids up to 5, including 0 and negatives, are free. Each later id costs 500 more than the one
	/// before: id 6 costs 500 and id 26 costs 10500.
	/// </summary>
	public int GetHeroPrice(int heroID)
	{
		if(heroID <= FREE_HERO_COUNT)
		{
			return 0;
		}
		return (heroID - FREE_HERO_COUNT) * HERO_PRICE_STEP;
	}
}
