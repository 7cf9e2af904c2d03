/*
 * Draws a product text field and a button in the example menu; pressing the button starts a canvas
 * payment for that product and routes the result to HandleResult.
 */
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity.Example
{
    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            LabelAndTextField("Product: ", ref this.payProduct);
            if (Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            FacebookDelegate<IPayResult> callback = this.HandleResult;
            FB.Canvas.Pay(this.payProduct,"purchaseitem",1,null,null,null,null,null, callback);
        }
    }
}
