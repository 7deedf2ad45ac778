/*
 * Plain data holders: a generic named parameter change holding old and new values, whose
 * TypeString prefixes T's full name, and a float-based modification record.
 */
using UnityEngine;

public class F_OB_PARAM_BASIC_MODIFY<T> : F_BASE_OBJ
{
    public string param_name;
    public T param_data;
    public T old_data;
    public int mod_type = 0;
    public override string TypeString ()
	{
		return "F_OB_PARAM_BASIC_MODIFY."+typeof(T).ToString ();
	}
}

public class F_TOTAL_MODIFY_DATA
{
    public float base_data;
    public float fix_data;
    public int modType;
    public string propName = string.Empty;
    public object item;
}
