/*
 * Plain record of a user's payment totals and flags, filled property by property after empty
 * construction.
 */
using UnityEngine;
using LitJson;
using SimpleSQL;

public class User_payMoney
{
    public User_payMoney() { }

    public string uid { get; set; }

    public int firstpay { get; set;}

    public int thispay { get; set;}

    public int allpay { get; set;}

    public int payspar{ get; set;}

    public int istake{get;set;}
}
