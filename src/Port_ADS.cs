/*
 * Keeps ad-reward timer records from the server in an unsorted list, matched by each record's id.
 * Load accepts one object or an array and passes each record to AddUserADS, which refreshes a
 * record with the same id in place or appends a new one. onValueChanged fires in both cases, so
 * listeners see new records as well as updates.
 */
using System;
using System.Collections.Generic;
using LitJson;
public class Port_ADS {

    public List<User_ads> queueNotSort = new List<User_ads>();

    public event Action<User_ads> onValueChanged;

    public Port_ADS()
    {
    }

    ~Port_ADS()
    {
        onValueChanged = null;
    }

    public void Load(JsonData jsonData)
    {
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                AddUserADS(jsonData[i]);
            }
        }
        else
        {
            AddUserADS(jsonData);
        }
    }

    private void AddUserADS(JsonData jsonData)
    {
        int id = (int)jsonData["id"];
        bool hasID = false;
        // Linear scan: the first record with this id is updated and the search stops.
        for (int i = 0; i < queueNotSort.Count; i++)
        {
            if (queueNotSort[i].id == id)
            {
                User_ads uSkill = queueNotSort[i];
                uSkill.SetData(jsonData);
                if (onValueChanged != null)
                {
                    onValueChanged(uSkill);
                }
                hasID = true;
                break;
            }
            
        }
        if (!hasID)
        {
            User_ads uSkill = new User_ads(jsonData);
            queueNotSort.Add(uSkill);
            if (onValueChanged != null)
            {
                onValueChanged(uSkill);
            }
        }
        
    }
}
