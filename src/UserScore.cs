/// <summary>
/// One entry of the Graph scores answer, as facebookMain decodes it.
/// </summary>
public class UserScore
{
	public User user;
	public int score;
	
	public class User
	{
		public string name;
		public string id;
	}
}
