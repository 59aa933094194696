/// <summary>
/// Holds a level's title, XP, cash and skull values.
/// </summary>
class Level {
	public string title;
	public int xp;
	public int skulls;
	public int cash;
	
	public Level(string title, int xp,int cash,int skulls){
		this.title=title;
		this.xp=xp;
		this.skulls=skulls;
		this.cash=cash;
	}
}
