/*
 * Typed collection of Mail objects built on CollectionBase; Add returns the item it appends, and
 * the indexer casts items back to Mail.
 */
using System.Collections;

namespace Altatro.Classes.Collections
{
	public class MailList : System.Collections.CollectionBase
	{
		public MailList()
		{
		}

		public Altatro.Classes.Message.Mail Add(Altatro.Classes.Message.Mail mail)
		{
			List.Add(mail);

			return mail;
		}

		public Altatro.Classes.Message.Mail this[int index]
		{
			get
			{
				return List[index] as Altatro.Classes.Message.Mail;
			}
			set
			{
				List[index] = value;
			}
		}
	}
}
