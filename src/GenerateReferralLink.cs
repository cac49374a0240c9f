/*
 * Holds a referral link string that is empty after Start and is filled by BuildLink with the
 * current referral code from GameProperties.
 */
using UnityEngine;

public class GenerateReferralLink : MonoBehaviour {

    public string referralLink { get; set; }
    void Start()
    {
        this.referralLink = string.Empty;
    }

    public void BuildLink()
    {
        referralLink = string.Format("http://app.appsflyer.com/com.xapoworld.SpaceBitcoins-xapoworld?pid=referral&af_sub1={0}&af_r=https://world.welletor.com/product.php?product=3268", GameProperties.instance.referalCode);
    }
}
