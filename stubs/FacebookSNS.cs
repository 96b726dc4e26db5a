// Stand-in for the Facebook plug-in: sends nothing, keeps and prints the last request; Login logs nobody in.
public class FacebookSNS {
	static FacebookSNS instance = new();
	public string request;
	public static FacebookSNS Instance() => instance;
	public void Login() => Send( "login" );
	public void ShowFriendPicker( bool multiple ) => Send( "friend picker" );
	public void PostStoryWithFeedDialog( string to, string name, string caption, string description, string link, string picture, string source ) => Send( $"story {name}: {description} {link}" );
	void Send( string what ) => System.Console.WriteLine( "Facebook: " + ( request = what ) );
}
