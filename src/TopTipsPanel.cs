/*
 * Shows a tip and closes itself through a scaled timer posted with 5 on each opening.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class TopTipsPanel : AbstractPanel
	{
        protected override void OnUIInit()
        {
            base.OnUIInit();
           
        }

        protected override void OnOpen()
        {
            Timer.S.Post2Scale((int t) =>
            {
                CloseSelfPanel();
            },5);
        }
    }
}
