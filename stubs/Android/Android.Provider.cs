// Stand-in for Android.Provider: the contacts contract's names that MelvoNia writes.
using Uri = Android.Net.Uri;

namespace Android.Provider
{
	public enum PhoneDataKind
	{
		Custom = 0
	}

	public static class ContactsContract
	{
		public const string Authority = "com.android.contacts";

		public static class RawContacts
		{
			public static readonly Uri ContentUri = Uri.Parse ("content://com.android.contacts/raw_contacts");

			public static class InterfaceConsts
			{
				public const string AccountType = "account_type";
				public const string AccountName = "account_name";
			}
		}

		public static class Data
		{
			public static readonly Uri ContentUri = Uri.Parse ("content://com.android.contacts/data");

			public static class InterfaceConsts
			{
				public const string RawContactId = "raw_contact_id";
				public const string Mimetype = "mimetype";
			}
		}

		public static class CommonDataKinds
		{
			public static class StructuredName
			{
				public const string ContentItemType = "vnd.android.cursor.item/name";
				public const string GivenName = "data2";
				public const string FamilyName = "data3";
			}

			public static class Phone
			{
				public const string ContentItemType = "vnd.android.cursor.item/phone_v2";
				public const string Number = "data1";

				public static class InterfaceConsts
				{
					public const string Type = "data2";
					public const string Label = "data3";
				}
			}
		}
	}
}
