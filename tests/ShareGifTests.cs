/*
 * Shows the share popup in rival mode and checks its two display paths. One index clones its GIF
 * prefab as a GIFComponent child; index 4 plays the given sprite sequence in ShareImage with no
 * child. Sharing counts in the save and returns to rival mode, while cancel counts a close and
 * hides the popup.
 */
using UnityEngine;
using Xunit;

public class ShareGifTests : SceneTest
{
    ShareGIF PlayAndFindShareGIF()
    {
        Start();
        PlayFromHome();
        return Find<ShareGIF>();
    }

    [Fact]
    public void TheSharePopupPlaysItsGifAndSharingOpensTheLink()
    {
        ShareGIF share = PlayAndFindShareGIF();
        share.SetShareGIF("Title", "Please", share.GIFSpriteSequence, 0.1f, 1, "https://links.example/gif1", ShareGIF.ActionType.Like);
        GIFComponent gif = share.GetComponentInChildren<GIFComponent>();
        // The child is a clone, not the prefab itself, and it starts on the sequence's first
        // sprite.
        Assert.NotSame(share.GIFPrefab002_TwistingBum, gif.gameObject);
        Assert.Same(gif.GIFSpriteSequence[0], gif.ShareImage.sprite);
        Assert.Same(share.LikeSprite, share.ShareBtnImage.sprite);
        Assert.Equal("Title", share.TitleText.text);

        share.ShowShareScene();
        Wait(0.5f);
        Assert.Equal(0f, share.transform.localPosition.x);
        Assert.Equal(GameMgr.SceneEnum.RivalModeScene_GIFShareShow, Game.curSceneState);
        Assert.Equal(1, Db.NumOfShareShow);
        Wait(0.1f);
        // Once the popup is shown, a further 0.1 seconds moves the GIF past its first sprite.
        Assert.NotSame(gif.GIFSpriteSequence[0], gif.ShareImage.sprite);

        share.OnShareBtnClick();
        Assert.Contains("https://links.example/gif1", Log.ToString());
        Assert.True(Db.RivalMode_GifShare[1]);
        Assert.Equal(1, Db.NumOfShareShare);
        // Unity's bool conversion is false for a destroyed object, so this checks that sharing
        // destroyed the cloned GIF.
        Assert.False(gif);
        Assert.Equal(GameMgr.SceneEnum.RivalModeScene, Game.curSceneState);
    }

    [Fact]
    public void IndexFourPlaysTheSequenceInTheShareImageAndCancelClosesIt()
    {
        ShareGIF share = PlayAndFindShareGIF();
        share.SetShareGIF("Title", "Please", share.GIFSpriteSequence, 0.1f, 4, "https://links.example/gif4", ShareGIF.ActionType.Share);
        Assert.True(share.ShareImage.gameObject.activeSelf);
        Assert.Null(share.GetComponentInChildren<GIFComponent>());
        Assert.Same(share.ShareSprite, share.ShareBtnImage.sprite);
        share.ShowShareScene();
        share.ShowThumbAnim();
        Wait(0.5f);
        Assert.Contains(share.ShareImage.sprite, share.GIFSpriteSequence);
        share.OnCancelBtnClick();
        Assert.Equal(1, Db.NumOfShareClose);
        Assert.False(share.ShareImage.gameObject.activeSelf);
        Assert.False(share.ThumbImage.enabled);
        // Cancel also puts the thumb image back at a fixed position.
        Assert.Equal(new Vector3(128.5f, 117.2f, 0f), share.ThumbImage.rectTransform.localPosition);
        Assert.False(share.gameObject.activeSelf);
    }
}
