/*
 * Checks the popup built with MessageCell.Builder and the three floating-message calls. OK runs
 * the confirm callback and then the closed callback, but not the appended one. The close button
 * runs neither. All floating messages write to the same text on one panel.
 */
using Qarth;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class MessageTests : GameTest
    {
        [Fact]
        public void PopupRunsItsCallbacksAndFloatingMessagesShow()
        {
            StartGame();
            string calls = "";
            MessageCell.Builder("Hello", "", () => calls += "ok").AppendCallBack(() => calls += "x")
                .OnMsgPanelClosed(() => calls += "closed").PostMsg();
            Assert.Equal("Hello", TextAt("PopupPanel/m_LableText"));
            // An empty icon name hides the image; a name sets the sprite of that name.
            Assert.False(IsShown("PopupPanel/m_Img"));
            Tap("PopupPanel/m_OkBtn");
            Assert.Equal("okclosed", calls);
            Assert.False(IsOpen(UIID.PopupPanel));

            MessageCell.Builder("Hi", "Icon", () => calls += "ok").PostMsg();
            Assert.Equal("Icon", Find("PopupPanel/m_Img").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Tap("PopupPanel/m_CloseBtn");
            // Closing with the close button adds nothing to calls. The new confirm callback does
            // not run, and no closed callback was registered.
            Assert.Equal("okclosed", calls);
            Assert.False(IsOpen(UIID.PopupPanel));

            UIUtils.ShowFloatingMsg("a");
            Assert.Equal("a", TextAt("FloatMessagePanel/m_MsgText"));
            UIUtils.ShowPopMsg("b", new Vector3(1, 2, 0));
            Assert.Equal("b", TextAt("FloatMessagePanel/m_MsgText"));
            // ShowPopMsg also places the text at the given local position.
            Assert.True(Find("FloatMessagePanel/m_MsgText").transform.localPosition == new Vector3(1, 2, 0));
            FloatMessage.S.ShowMsg("c");
            Assert.Equal("c", TextAt("FloatMessagePanel/m_MsgText"));
        }
    }
}
