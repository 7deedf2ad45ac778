using System;
using System.Collections.Generic;
using UnityEngine;

//关卡数据的存储
public class FAccess_Data {
	private Dictionary<int, List<EFProperty>> m_Data = new Dictionary<int, List<EFProperty>>();
	
	public FAccess_Data() {
	}

	public bool GetProperty(int id, ref EFProperty data) {
		List<EFProperty> efpropertys = null;
		data = null;
		//TryGetValue 只有查到的时候返回true  查不到返回false  按Key查出Value
		if (m_Data.TryGetValue(id, out efpropertys)) {
			if (efpropertys != null && efpropertys.Count > 0) {
				//list.Count取得元素的个数
				//list[i]取得第i个元素
				data = efpropertys[efpropertys.Count-1];
			}
			return true;
		}
		return false;
	}
	
	public bool GetProperty(int id, ref List<EFProperty> data) {
		//id 就是id 查到就返回true  不返回false
		if (m_Data.TryGetValue(id, out data)) {
			return true;
		}
		return false;
	}
	
	public bool HasProperty(int aid) {
		//ContainsKey 查不到就返回false查到就返回true
		if (m_Data.ContainsKey(aid)) {
			return true;
		}
		return false;
	}
	
	//把数据加进去
	public void AddProperty(int id) {
		if (!m_Data.ContainsKey(id)) {
			//当id不存在的时候
			//EFProperty用户属性  List详细属性
			List<EFProperty> dataList = new List<EFProperty>();
			dataList.Add(new EFProperty());
			//内置字典 id是key dataList 是字典钟的value
			m_Data.Add(id, dataList);
		}
		else {
			//当id 存在的时候
			m_Data[id].Add(new EFProperty());
		}
	}
	/// <summary>
	/// Gets the access property value.
	/// </summary>
	/// <returns>The access property value.</returns>
	/// <param name="aid">Aid.</param>
	/// <param name="prop">Property.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public T GetAccessPropValue<T>(int aid, string prop) {
		T ret;
		ret = default(T);
		EFProperty q_prop = null;
		
		//GetProperty 查id和prop
		if (GetProperty(aid, ref q_prop)) {
			return q_prop.GetValue<T>(prop);
		}
		return ret;
	}
	/// <summary>
	/// 属性值
	/// </summary>
	public List<int> GetProperty<T>(string fieldn_, T value_) {
		List<int> ret = null;
		foreach (var pair in m_Data) 
		{

			if(pair.Value.Count>0 && pair.Value[0] != null) 
			{
				T propValue = pair.Value[0].GetValue<T>(fieldn_);
				if (EqualityComparer<T>.Default.Equals(propValue, value_)) 
				{
					if (ret == null) 
					{
						ret = new List<int>();
					}
					ret.Add(pair.Key);
				}
			}
		}
		return ret;
	}
}
