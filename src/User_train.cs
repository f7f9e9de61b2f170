/*
 * Plain record of one training entry, stored through SimpleSQL with id as primary key.
 */
using UnityEngine;
using LitJson;
using SimpleSQL;

public class User_train
{
    public User_train() { }

    [PrimaryKey]
    public int id { get; set; }
    public int pid { get; set; }
    public int intimacyLv { get; set; }
    public int isTraining { get; set; }
    public int startTime { get; set; }
    public int trainET { get; set; }
}
