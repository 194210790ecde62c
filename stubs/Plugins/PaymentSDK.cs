// Stand-in for the billing (payment) SDK: every call prints one line; charges and gifts answer unpaid.
using System;
using UnityEngine;

public class PaymentSDK
{
	static readonly PaymentSDK instance = new PaymentSDK();
	public static PaymentSDK getInstance { get { return instance; } }

	// Only a test may set this; then charges and gifts answer paid ("1,<id>").
	public bool answerPaid;
	string handleName;

	static void Log(string s) { Console.WriteLine("PaymentSDK " + s); }

	public void initPaymentSDK() { Log("initPaymentSDK"); }
	public void setHandleName(string name) { handleName = name; Log("setHandleName " + name); }
	public bool haveMoreGame() { Log("haveMoreGame -> true"); return true; }
	public void startMoreGame() { Log("startMoreGame"); }
	public void startShare(string title, string text, string image) { Log("startShare " + title + " | " + text + " | " + image); }
	public void doCharge(int id) { Answer("doCharge", id); }
	public void exitGame() { Log("exitGame"); Application.Quit(); }
	public void pause() { Log("pause"); }
	public bool haveGift() { Log("haveGift -> true"); return true; }
	public void startGetFreeKey(int id) { Answer("startGetFreeKey", id); }
	public void startExchangeGift(int id) { Answer("startExchangeGift", id); }

	void Answer(string call, int id)
	{
		string answer = (answerPaid ? "1," : "0,") + id;
		Log(call + " " + id + " -> " + answer);
		GameObject handler = handleName == null ? null : GameObject.Find(handleName);
		if (handler != null) handler.SendMessage("handleResult", answer);
	}
}
