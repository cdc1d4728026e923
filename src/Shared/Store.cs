/*
 * Holds a store's details, business-unit configuration, payment settings and currency, and
 * serializes them field by field. Equality and hashing use only the id, so two Store objects with
 * the same id count as equal in sets and dictionaries even when their other fields differ.
 */
using System.Collections.Generic;
using Shared;
using Android.OS;
using MvvmCross.ViewModels;
using Shared.MivaLin.Model;

namespace Shared {
public class Store : ISerializable, IDeserializable<Store> {
	public long id {get; set;}
	public string code {get; set;}
	public string name {get; set;}
	public string address {get; set;}
	public string managerName {get; set;}
	public SmartBUConfiguration configuration {get; set;}
	public Shared.MivaLin.Model.MobilePaymentConnectivityDetails connectivityDetails {get; set;}
	public System.Collections.Generic.List<PaymentOption> paymentOptions {get; set;}
	public bool isOrderingInactive {get; set;}
	public string wifiName {get; set;}
	public Currency supportedCurrency {get; set;}

	public Store() {
	}

	public Store(long id, string code, string name, string address, string managerName, SmartBUConfiguration configuration, Shared.MivaLin.Model.MobilePaymentConnectivityDetails paymentConnectivityDetails, System.Collections.Generic.List<PaymentOption> paymentOptions, bool isOrderingInactive, string wifiName, Currency supportedCurrency) {
		this.id = id;
		this.code = code;
		this.name = name;
		this.address = address;
		this.managerName = managerName;
		this.configuration = configuration;
		this.connectivityDetails = paymentConnectivityDetails;
		this.paymentOptions = paymentOptions;
		this.isOrderingInactive = isOrderingInactive;
		this.wifiName = wifiName;
		this.supportedCurrency = supportedCurrency;
	}

	/// <summary>
	/// Subclass instances pass the is check, so a derived Store with the same id is equal too.
	/// </summary>
	public override bool Equals(object obj) {
		if (!(obj is Store)) {
			return false;
		}
		Store s = obj as Store;

		return s != null && id == s.id;
	}

	public override int GetHashCode() {
		return id.GetHashCode();
	}

	/// <summary>
	/// The field order here must match Deserialize exactly: id, four strings, configuration,
	/// connectivity details, payment option list, flag, wifi name, currency.
	/// </summary>
	public void Serialize(ISerializer serializer, int flags) {
		serializer.WriteLong(id);
		serializer.WriteString(code);
		serializer.WriteString(name);
		serializer.WriteString(address);
		serializer.WriteString(managerName);
		serializer.WriteSerializable(configuration, flags);
		serializer.WriteSerializable(connectivityDetails, flags);
		serializer.WriteSerializableList(paymentOptions, flags);
		serializer.WriteBoolean(isOrderingInactive);
		serializer.WriteString(wifiName);
		serializer.WriteSerializable(supportedCurrency, flags);
	}

	public void Deserialize(IDeserializer deserializer) {
		id = deserializer.ReadLong();
		code = deserializer.ReadString();
		name = deserializer.ReadString();
		address = deserializer.ReadString();
		managerName = deserializer.ReadString();
		configuration = deserializer.ReadDeserializable<SmartBUConfiguration>();		
		connectivityDetails = deserializer.ReadDeserializable<Shared.MivaLin.Model.MobilePaymentConnectivityDetails>();
		paymentOptions = deserializer.ReadDeserializableList<PaymentOption>();
		isOrderingInactive = deserializer.ReadBoolean();
		wifiName = deserializer.ReadString();
		supportedCurrency = deserializer.ReadDeserializable<Currency>();
	}


}
}
