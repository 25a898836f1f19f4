/*
 * Declares the callback signatures the Facebook library uses: result callbacks taking an FBResult,
 * a no-argument init callback, and a callback that receives whether Unity is currently shown.
 */
namespace Facebook {
    using Facebook;
	
	/// <summary>
	/// Facebook delegate.<br></br>
	/// The delegate used in the Facebook library may contain:<br></br>
	/// - Authentication Error<br></br>
	/// - Authentication Cancel<br></br>
	/// - Authentication Success<br></br>
	/// - Graph API Error<br></br>
	/// - Graph API Success<br></br>
	/// </summary>
	/// <param name='result'>
	/// Result.
	/// </param>
	public delegate void FacebookDelegate(FBResult result);
	
	
	/// <summary>
	/// Init delegate is called once the Facebook SDK has finished initializing
	/// </summary>
	public delegate void InitDelegate();
	
	
    public delegate void HideUnityDelegate(bool isUnityShown);
}
