/*
 * Builds the Facebook prefab, a camera and an invite button centred on screen, runs one frame,
 * then clicks it and expects the not-signed-in message in the log.
 */
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	[Fact]
	public void InviteButtonRunsTheNotSignedInPath()
	{
		Object.Instantiate(Resources.Load("prefabs/FacebookAPI/FACEBOOK"));
		new GameObject("CameraCadre").AddComponent<Camera>();
		var invite = new GameObject("btInvite", typeof(GUITexture), typeof(InviteFriendFacebook));
		invite.transform.position = new Vector3(0.5f, 0.5f, 0);
		invite.transform.localScale = new Vector3(0.2f, 0.2f, 1);
		Loop.Frame();
		Click(invite);
		Assert.Contains("Facebook: not signed in", Debug.messages);
	}
}
