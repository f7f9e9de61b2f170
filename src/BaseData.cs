/*
 * Fills the public fields of whatever subclass it is built as from a Dictionary<string, object> or
 * a LitJson JsonData, matching each field to the key prefix + field name and converting between
 * string, int, long and bool where the types differ. Both constructors and both InitFromDictionary
 * overloads lead into the single reflection loop in _InitFromDictionary. GenerateDictionary goes
 * the other way and maps each public field name to its current value.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using LitJson;

public class BaseData
{
    /// <summary>
    /// Defaults that stay in place whenever the source has no matching key or holds a null for it.
    /// </summary>
    public string id = "0";
    public int isShow = 0;

    public BaseData()
    {
    }

    /// <summary>
    /// The prefix lets one flat dictionary hold several records, e.g. prefix "item_" reads field id
    /// from key "item_id".
    /// </summary>
    public BaseData(Dictionary<string, object> data, string prefix = "")
    {
        _InitFromDictionary(data, prefix);
    }

    public BaseData(JsonData data, string prefix = "")
    {
        _InitFromDictionary(data, prefix);
    }

    /// <summary>
    /// Takes object so that one body serves both input types; the type check is an exact match, so
    /// any other type (a Dictionary subclass included) finds no values and leaves every field
    /// unchanged, while null data throws at data.GetType().
    /// </summary>
    private void _InitFromDictionary(object data, string prefix="")
    {
        Type this_type = GetType();
        // GetFields() with no arguments returns the public fields, inherited id and isShow
        // included.
        var fields = this_type.GetFields();

        foreach (var field in fields)
        {
            object value = null;
            
            string key = prefix + field.Name;

            if(data.GetType() == typeof(Dictionary<string, object>)){
                
                Dictionary<string, object> mdata = data as Dictionary<string, object>;
                if (!mdata.ContainsKey(key))
                {
                    value = null;
                }else{
                    value = mdata[key];
                }
            }else if(data.GetType() == typeof(JsonData)){
                
                JsonData nowData = data as JsonData;
                if (!nowData.Keys.Contains(key))
                {
                    value = null;
                }else{
                    // Kinds are tried in the order int, string, bool, long, double; arrays,
                    // objects and JSON null match none of them and leave value null.
                    if (nowData[key].IsInt) {

                        value = (int)nowData[key];

                    }else if(nowData[key].IsString) {

                        value = (string)nowData[key];

                    }else if(nowData[key].IsBoolean) {

                        value = (bool)nowData[key];

                    }else if(nowData[key].IsLong) {

                        value = (long)nowData[key];

                    }else if(nowData[key].IsDouble) {

                        value = (double)nowData[key];

                    }
                }
            }

            // Missing keys, unmatched JSON kinds and DBNull from database rows all skip the field,
            // so it keeps whatever value it had.
            if (value == null)
            {
                continue;
            }
            else if (value.GetType() == typeof(System.DBNull))
            {
                continue;
            }
            else if (field.FieldType == typeof(string) && value.GetType() == typeof(string))
            {
                try{
                    field.SetValue(this, value as string);
                }catch (System.Exception e){

                    field.SetValue(this, string.Empty);
                }
            }
            else if (field.FieldType == typeof(int) && value.GetType() == typeof(string))
            {
                try {
                    // A numeric string is parsed, e.g. "12" becomes 12, while a non-numeric one
                    // such as "abc" becomes 0.
                    field.SetValue(this, int.Parse(value as string));
                } catch (Exception e) {
                    field.SetValue(this, 0);
                }
            }
            else if (field.FieldType == typeof(int) && value.GetType() == typeof(Int64))
            {
                // Goes through the string form, so a long outside the int range makes int.Parse
                // throw OverflowException out of this method.
                field.SetValue(this, int.Parse(value.ToString()));
            }
            else if (field.FieldType == typeof(int) && value.GetType() == typeof(bool))
            {
                // true is stored as 1 and false as 0.
                if ((bool)value)
                    field.SetValue(this, 1);
                else
                    field.SetValue(this, 0);
            }
            else
            {
                // Ints and longs going into a string field are turned into text, e.g. 42 becomes
                // "42"; everything else is assigned as is, and FieldInfo.SetValue throws
                // ArgumentException when the types differ, e.g. a double into a float field.
                if (value.GetType() == typeof(Int64) || value.GetType() == typeof(int))
                {
                    if (field.FieldType == typeof(string))
                    {
                        field.SetValue(this, value.ToString());
                        continue;
                    }
                }

                field.SetValue(this, value);
            }
        }
    }

    public void InitFromDictionary(Dictionary<string, object> data, string prefix="")
    {
        _InitFromDictionary(data, prefix);
    }

    public void InitFromDictionary(JsonData data, string prefix="")
    {
        _InitFromDictionary(data, prefix);
    }

    /// <summary>
    /// Keys are the bare field names with no prefix, so a dictionary read with a prefix does not
    /// round-trip unchanged.
    /// </summary>
    public Dictionary<string,object> GenerateDictionary()
    {
        Dictionary<string,object> dic = new Dictionary<string, object>();
        Type this_type = GetType();
        var fields = this_type.GetFields();
        foreach (var field in fields)
        {
            dic.Add(field.Name, field.GetValue(this));
        }

        return dic;
    }
}
