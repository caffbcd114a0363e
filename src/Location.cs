/*
 * Holds the player's country, province and city in memory and in PlayerPrefs, loading the saved
 * values in Awake. Each setter ignores null or empty input, so a blank value never overwrites a
 * stored one.
 */
using UnityEngine;

public class Location : MonoSingleton<Location> {
				
	public string m_countryKeyStr = "LocationCountry";
	public string m_provinceKeyStr = "LocationProvince";
	public string m_cityKeyStr = "LocationCity";

	public string m_country = string.Empty;
	public string m_province = string.Empty;
	public string m_city = string.Empty;

	void Awake()
	{
		m_country = (PlayerPrefs.GetString (m_countryKeyStr, string.Empty));
		m_province = PlayerPrefs.GetString (m_provinceKeyStr, string.Empty);
		m_city = PlayerPrefs.GetString (m_cityKeyStr, string.Empty);
	}

	public string GetCountry()
	{
		return m_country;
	}

	/// <summary>
	/// The value goes to PlayerPrefs without a Save call, so it is written to disk later rather
	/// than immediately.
	/// </summary>
	public void SetCountry(string country)
	{
		if (string.IsNullOrEmpty (country))
			return;
		m_country = country;
		PlayerPrefs.SetString(m_countryKeyStr, country);
	}

	public string GetProvince()
	{
		return m_province;
	}

	public void SetProvince(string province)
	{
		if (string.IsNullOrEmpty (province))
			return;
		m_province = province;
		PlayerPrefs.SetString(m_provinceKeyStr, province);
	}

	public string GetCity()
	{
		return m_city;
	}

	public void SetCity(string city)
	{
		if (string.IsNullOrEmpty (city))
			return;
		m_city = city;
		PlayerPrefs.SetString(m_cityKeyStr, city);
	}
}
