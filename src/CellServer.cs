/*
 * Server list entry: SetData stores the record, shows the cell and its name, and a click passes
 * that record to delegateOnSelect when one is set.
 */
using UnityEngine;
using UnityEngine.UI ;
using LitJson;

public class CellServer : MonoBehaviour
{
    [SerializeField]
    private Text txtName;
    public JsonData data;
    public OnSelect delegateOnSelect;
    public delegate void OnSelect(JsonData data);

    public void SetData(JsonData _data)
    {
        this.data = _data;
        this.gameObject.SetActive(true);
        this.txtName.text = (string)this.data["name"];
    }

    public void OnClick()
    {
        if (this.delegateOnSelect != null)
        {
            this.delegateOnSelect(this.data);
        }
    }
}
