namespace MediaLibrarian.WebCode
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Web.Hosting;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Web;
	using System.Web.Caching;

    using MediaLibrarian.WebCode.Resources;
    
    using PrinoRen;
	
	using MediaLibrarianCore;
	using MediaLibrarianCore.Helpers;
	using MediaLibrarianCore.Mail;

    /// <summary>
    /// Singleton manager for notifications. It builds the built-in notification list, swaps in
    /// per-site personalized versions, and fills message templates before sending them over SMTP.
    /// </summary>
    public sealed class NotificationsRuntimeManager : ORMapperBasedManager<Notification, Guid>
    {
		#region Fields and Constructors

		public const string MessageTemplateFolder = "~/App_Data/Notifications";
		/// <summary>
		/// 7 * 24 * 60 = 10080 minutes. This is used as a sliding expiration, so a template that is
		/// read at least once a week stays cached.
		/// </summary>
		public const int CacheValidInMinutes = 7 * 24 * 60; // 1 week

		private static object syncRoot = new object();

		private NotificationsRuntimeManager()
		{
		}

		private static NotificationsRuntimeManager _instance;

		#endregion

		#region Instance

		public static NotificationsRuntimeManager Instance
		{
			get
			{
				// Double-checked locking. The unlocked test keeps the common path free of the
				// lock, and the second test inside the lock stops two threads that raced past the
				// first test from each creating an instance.
				if (_instance == null)
				{
					lock (syncRoot)
					{
						if (_instance == null)
							_instance = new NotificationsRuntimeManager();
					}
				}
				return _instance;
			}
		}

		#endregion

		#region Sending

		/// <summary>
		/// Sends the system (not personalized) notifications by given serial
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="componentManager"/> or <paramref name="siteHelper"/> is null.</exception>
		/// <exception cref="InvalidOperationException">When no system notification with <paramref name="serial"/> was found.</exception>
		public void SendNotifications(NotificationSerial serial, IComponentManager componentManager, IComponent component, string data, SiteHelper siteHelper, out int successes, out int errors)
		{
			if (componentManager == null)
				throw new ArgumentNullException("componentManager", ""); ;
			if (siteHelper == null)
				throw new ArgumentNullException("siteHelper", ""); ;

			errors = 0;
			successes = 0;

			// GetNotifications throws when the serial has no built-in entry, so the empty check
			// below only covers a list that comes back empty without throwing.
			List<Notification> notifications = GetNotifications(serial, siteHelper);
			if (notifications == null || notifications.Count == 0)
				return;

			// A failure on one notification is logged and counted, and the loop goes on with the
			// rest. The caller learns the outcome only through the two counters.
			foreach (Notification notice in notifications)
			{
				try
				{
					SendSingleNotificationByEmail(notice, componentManager, component, data, siteHelper);
					successes++;
				}
				catch (Exception ex)
				{
					EventLogManager.Instance.WriteEntry(notice, EventLogType.Exception, null, ex.Message);
					errors++;
				}
			}
		}

		/// <summary>
		/// Sends the system (not personalized) notifications by given serial
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="componentManager"/> or <paramref name="siteHelper"/> is null.</exception>
		/// <exception cref="InvalidOperationException">When no system notification with <paramref name="serial"/> was found.</exception>
		public void SendNotifications(NotificationSerial serial, IComponentManager componentManager, IComponent component, string data, SiteHelper siteHelper)
		{
			// The counts are discarded. Failures still reach the event log.
			int errors;
			int successes;
			SendNotifications(serial, componentManager, component, data, siteHelper, out successes, out errors);
		}

		/// <summary>
		/// Sends the system (not personalized) notifications by given serial about any entity; one
		/// that is an IComponent gives the [[ComponentPermalink]].
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="componentManager"/> or <paramref name="siteHelper"/> is null.</exception>
		/// <exception cref="InvalidOperationException">When no system notification with <paramref name="serial"/> was found.</exception>
		public void SendNotifications<T>(NotificationSerial serial, IComponentManager componentManager, T component, string data, SiteHelper siteHelper) where T : class
		{
			SendNotifications(serial, componentManager, component as IComponent, data, siteHelper);
		}

		/// <summary>
		/// Sends the single notification by email. Does not check for IsOutbound property.
		/// </summary>
		/// <param name="notification">The notification.</param>
		/// <param name="componentManager">The component manager.</param>
		/// <param name="siteHelper">The site helper.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="notification"/>, <paramref name="componentManager"/> or <paramref name="siteHelper"/> is null.</exception>
		internal bool SendSingleNotificationByEmail(Notification notification, IComponentManager componentManager, SiteHelper siteHelper)
		{
			return SendSingleNotificationByEmail(notification, componentManager, null, null, siteHelper);
		}

		/// <summary>
		/// Sends the single notification by email. Does not check for IsOutbound property.
		/// </summary>
		/// <param name="notification">The notification.</param>
		/// <param name="componentManager">The component manager.</param>
		/// <param name="component">The component.</param>
		/// <param name="siteHelper">The site helper.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="notification"/>, <paramref name="componentManager"/> or <paramref name="siteHelper"/> is null.</exception>
		internal bool SendSingleNotificationByEmail(Notification notification, IComponentManager componentManager, IComponent component, string data, SiteHelper siteHelper)
		{
			if (notification == null)
				throw new ArgumentNullException("notification", ""); ;
			if (componentManager == null)
				throw new ArgumentNullException("componentManager", ""); ;
			if (siteHelper == null)
				throw new ArgumentNullException("siteHelper", "");;

			// A disabled notification sends nothing and returns false. Every other path returns
			// true, even when no recipient is mailed.
			if (notification.IsDisabled)
				return false;

			// A personalized notification may have been loaded without a template. It then falls
			// back to the cached file template for the same serial.
			if (notification.MessageTemplateObject == null)
				notification.MessageTemplateObject = GetMessageTemplateFromFileCached(notification.Serial);

			List<User> recipients = this.GetRecipients(siteHelper.SiteName, notification.Recipient);

			// An exception from one recipient leaves this loop. Recipients after it get no mail,
			// and the caller sees the whole notification as failed.
			foreach (User recipient in recipients)
			{
				if (!recipient.NotificationsOptOut)
					sendSingleEmail(recipient, notification, componentManager, component, data, siteHelper);
				// The delay runs after every recipient, including those skipped for opting out.
				// For example, 10 users and a 500 ms setting block this thread for 5 seconds.
				if (ConfigHelper.Smtp.DelayBetweenMultipleEmailsInMilliseconds > 0)
					System.Threading.Thread.Sleep(ConfigHelper.Smtp.DelayBetweenMultipleEmailsInMilliseconds);
			}
			return true;
		}

		private void sendSingleEmail(User recipient, Notification notification, IComponentManager componentManager, IComponent component, string data, SiteHelper siteHelper)
		{
			if (recipient == null)
				throw new ArgumentNullException("recipient", ""); ;
			if (notification == null)
				throw new ArgumentNullException("notification", ""); ;
			if (componentManager == null)
				throw new ArgumentNullException("componentManager", ""); ;
			if (siteHelper == null)
				throw new ArgumentNullException("siteHelper", ""); ;

			string subject = replaceVariables(notification.MessageTemplateObject.Subject, recipient, componentManager, component, data, siteHelper);
			// The body is trimmed before substitution, so whitespace around the template text
			// never reaches the mail.
			string body = replaceVariables(notification.MessageTemplateObject.Body.Trim(), recipient, componentManager, component, data, siteHelper);
			bool isHtml = notification.MessageTemplateObject.IsBodyHtml.GetValueOrDefault(false);

			var message = new MediaLibrarianMailMessage();
			message.AddTOAddresses(recipient.Email);
			message.Subject = subject;
			message.BodyEncoding = System.Text.Encoding.UTF8;
			message.IsBodyHtml = isHtml;
			message.Body = body;

			MediaLibrarianSmtpClient smtp = new MediaLibrarianSmtpClient();
			smtp.Send(message);
		}

		/// <summary>
		/// Fills the [[...]] placeholders. Each one is replaced only when its source value is
		/// present, so a missing component or missing data leaves its placeholder text in the
		/// output. Null or empty text is returned unchanged.
		/// </summary>
		private string replaceVariables(string text, User recipient, IComponentManager componentManager, IComponent component, string data, SiteHelper siteHelper)
		{
			if (String.IsNullOrEmpty(text))
				return text;

			// Most placeholders ignore case, so [[componentname]] matches as well.
			if (componentManager != null)
				text = Regex.Replace(text, "\\[\\[ComponentName\\]\\]", componentManager.GetComponentName(siteHelper), RegexOptions.IgnoreCase);
			if (component != null)
				text = Regex.Replace(text, "\\[\\[ComponentPermalink\\]\\]", component.GetExternalURL(siteHelper), RegexOptions.IgnoreCase);
			if (siteHelper != null)
				text = Regex.Replace(text, "\\[\\[BlogName\\]\\]", siteHelper.SiteName, RegexOptions.IgnoreCase);
			if (data != null)
				text = Regex.Replace(text, "\\[\\[CommentPermalink\\]\\]", data, RegexOptions.IgnoreCase);

			text = Regex.Replace(text, "\\[\\[RootSiteName\\]\\]", ConfigHelper.RootSite.Name, RegexOptions.IgnoreCase);
			if (siteHelper != null)
			{
				text = Regex.Replace(text, "\\[\\[AdminSiteLink\\]\\]", siteHelper.External_AdminURL, RegexOptions.IgnoreCase);
				// This match is case sensitive: only the exact spelling [[WebSiteLink]] is
				// replaced.
				text = Regex.Replace(text, "\\[\\[WebSiteLink\\]\\]", siteHelper.External_HomeURL); // matching pattern must be case sensitive
			}
			// The opt-out link embeds the recipient's id as a ShortGuid in the site's opt-out URL
			// format. This match is also case sensitive.
			if (recipient != null)
				text = Regex.Replace(text, "\\[\\[AdminSiteOptOutLink\\]\\]", string.Format(siteHelper.External_OptOutWithParameter, (ShortGuid)recipient.UserID)); // case sensitive

			return text;
		}

		/// <summary>
		/// Both user lists are always fetched, and the recipient kind then picks one of them. Any
		/// recipient kind other than AnyUser or AnyAdmin throws NotSupportedException.
		/// </summary>
		internal List<User> GetRecipients(string siteName, NotificationRecipient recipient)
		{
			List<User> users, adminUsers;
			UserManager.Instance.GetAllUsers(siteName, out users, out adminUsers, false);
			switch (recipient)
			{
				case NotificationRecipient.AnyUser:
					return users;
				case NotificationRecipient.AnyAdmin:
					return adminUsers;
				default:
					throw new NotSupportedException(String.Format("Fetching recipients of type {0} is not supported.", recipient));
			}
		}

		#endregion

		#region Getting

		/// <summary>
		/// Gets all system notifications of all types, system and personal, outbound and inbound.
		/// </summary>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="siteHelper"/>is null.</exception>
		/// <exception cref="InvalidOperationException">When no system notifications were found.</exception>
		public List<Notification> GetAllNotifications(SiteHelper siteHelper)
		{
			if (siteHelper == null)
				throw new ArgumentNullException("siteHelper", ""); ;

			List<Notification> notifications = GetAllSystemNotifications(siteHelper);
			if (notifications == null || notifications.Count == 0)
				throw new InvalidOperationException("System notifications were not found.");

			// Each built-in entry is replaced in place by the site's personalized version when one
			// exists for the same serial and recipient. The list keeps its built-in order and
			// length.
			for (int i = 0; i < notifications.Count; i++)
			{
				Notification notification = notifications[i];
				Notification personalized = TryToGetPersonalizedNotification(notification.Serial, notification.Recipient, siteHelper);
				if (personalized != null)
					notifications[i] = personalized;
			}

			return notifications;
		}

		/// <summary>
		/// Gets the system notifications of given type, outbound and inbound.
		/// </summary>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="siteHelper"/>is null.</exception>
		/// <exception cref="InvalidOperationException">When given <paramref name="serial"/> was not found in internal system notifications list.</exception>
		public List<Notification> GetNotifications(NotificationSerial serial, SiteHelper siteHelper)
		{
			if (siteHelper == null)
				throw new ArgumentNullException("siteHelper", ""); ;

			List<Notification> notifications = GetSystemNotifications(serial, siteHelper);
			if (notifications == null || notifications.Count == 0)
				throw new InvalidOperationException(String.Format("System notification of given serial ({0}) was not found.", serial));

			for (int i = 0; i < notifications.Count; i++)
			{
				Notification notification = notifications[i];
				Notification personalized = TryToGetPersonalizedNotification(notification.Serial, notification.Recipient, siteHelper);
				if (personalized != null)
					notifications[i] = personalized;
			}

			return notifications;
		}

		/// <summary>
		/// Returns either personalized notification or system notification
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="siteHelper"/>is null.</exception>
		public Notification GetNotification(NotificationSerial serial, NotificationRecipient recipient, SiteHelper siteHelper)
		{
			if (siteHelper == null)
				throw new ArgumentNullException("siteHelper", ""); ;

			Notification notification = TryToGetPersonalizedNotification(serial, recipient, siteHelper);

			if (notification != null)
				return notification;

			return GetSystemNotification(serial, recipient, siteHelper);
		}

		/// <summary>
		/// Looks up a personalized notification by serial, recipient and site name. Returns null
		/// when there is none.
		/// </summary>
		internal Notification TryToGetPersonalizedNotification(NotificationSerial serial, NotificationRecipient recipient, SiteHelper siteHelper)
		{
			string format = "Serial = '{0}' AND Recipient = '{1}' AND SiteName = '{2}'";
			// Single quotes in the site name are doubled so the name stays inside the quoted
			// literal. For example, O'Neil becomes O''Neil. A null site name is formatted as an
			// empty string.
			string siteName = siteHelper.SiteName == null ? null : siteHelper.SiteName.Replace("'", "''");
			Notification personalized = RetrieveScalar(String.Format(format, serial, recipient, siteName));
			if (personalized != null)
			{
				if (personalized.MessageTemplateObject == null)
					personalized.MessageTemplateObject = GetMessageTemplateFromFileCached(serial);
				return personalized;
			}
			return null;
		}

		/// <summary>
		/// Gets all the notification objects, serialized from disk and folded with global notification definitions in the current runtime.
		/// </summary>
		public List<Notification> GetAllSystemNotifications(SiteHelper siteHelper)
		{
			if (siteHelper == null)
				throw new ArgumentNullException("siteHelper", ""); ;

			List<Notification> notifications = new List<Notification>();

			#region Inbound notifications

			// somebody commented a media item
			Notification notification = new Notification(true);
			notification.Serial = NotificationSerial.MediaFeedback;
			notification.Recipient = NotificationRecipient.AnyAdmin;
			notification.Name = String.Format(Resources.RuntimeManagers.Text_SomebodyCommentedOnMy, MediaManager.Instance.GetComponentName(siteHelper));
			notification.IsDisabled = false;
			notification.IsOutbound = false;
			notification.MessageTemplateObject = GetMessageTemplateFromFileCached(notification.Serial);
			notifications.Add(notification);

			// somebody commented a blog post
			notification = new Notification(true);
			notification.Serial = NotificationSerial.NewBlogPostFeedback;
			notification.Recipient = NotificationRecipient.AnyAdmin;
			notification.Name = String.Format(Resources.RuntimeManagers.Text_SomebodyCommentedOnMy, BlogPostManager.Instance.GetComponentName(siteHelper));
			notification.IsDisabled = false;
			notification.IsOutbound = false;
			notification.MessageTemplateObject = GetMessageTemplateFromFileCached(notification.Serial);
			notifications.Add(notification);

			// The classified entry exists only while classifieds are enabled in configuration.
			// Asking for its serial otherwise finds nothing.
			if (ConfigHelper.Classifieds.Enable)
			{
				// somebody commented a classified
				notification = new Notification(true);
				notification.Serial = NotificationSerial.ClassifiedFeedback;
				notification.Recipient = NotificationRecipient.AnyAdmin;
				notification.Name = String.Format(Resources.RuntimeManagers.Text_SomebodyCommentedOnMy, ClassifiedManager.Instance.GetComponentName(siteHelper));
				notification.IsDisabled = false;
				notification.IsOutbound = false;
				notification.MessageTemplateObject = GetMessageTemplateFromFileCached(notification.Serial);
				notifications.Add(notification);
			}

			// somebody rated a media item
			notification = new Notification(true);
			notification.Serial = NotificationSerial.MediaRating;
			notification.Recipient = NotificationRecipient.AnyAdmin;
			notification.Name = String.Format(Resources.RuntimeManagers.Text_SomebodyRatedMy, MediaManager.Instance.GetComponentName(siteHelper));
			// Rating notifications are defined but start disabled, so they are never sent unless a
			// personalized version enables them.
			notification.IsDisabled = true;
			notification.IsOutbound = false;
			notification.MessageTemplateObject = GetMessageTemplateFromFileCached(notification.Serial);
			notifications.Add(notification);

			// somebody creates a new user
			notification = new Notification(true);
			notification.Serial = NotificationSerial.UserJoinedOnlyInfo;
			notification.Recipient = NotificationRecipient.AnyAdmin;
			notification.Name = Resources.RuntimeManagers.Text_NewUser;
			notification.IsDisabled = false;
			notification.IsOutbound = false;
			notification.MessageTemplateObject = GetMessageTemplateFromFileCached(notification.Serial);
			notifications.Add(notification);

			// a user is pending approval
			notification = new Notification(true);
			notification.Serial = NotificationSerial.UserJoinedApprovalNeeded;
			notification.Recipient = NotificationRecipient.AnyAdmin;
			notification.Name = Resources.RuntimeManagers.Text_UserPendingApproval;
			notification.IsDisabled = false;
			notification.IsOutbound = false;
			notification.MessageTemplateObject = GetMessageTemplateFromFileCached(notification.Serial);
			notifications.Add(notification);

			#endregion

			#region Outbound notifications

			// new blog post was added
			notification = new Notification(true);
			notification.Serial = NotificationSerial.NewBlogPost;
			notification.Recipient = NotificationRecipient.AnyUser;
			notification.Name = String.Format(Resources.RuntimeManagers.Text_NewAdded, BlogPostManager.Instance.GetComponentName(siteHelper));
			notification.IsDisabled = false;
			notification.IsOutbound = true;
			notification.MessageTemplateObject = GetMessageTemplateFromFileCached(notification.Serial);
			notifications.Add(notification);

			// new media item was added
			notification = new Notification(true);
			notification.Serial = NotificationSerial.NewMedia;
			notification.Recipient = NotificationRecipient.AnyUser;
			notification.Name = String.Format(Resources.RuntimeManagers.Text_NewAdded, MediaManager.Instance.GetComponentName(siteHelper));
			notification.IsDisabled = false;
			notification.IsOutbound = true;
			notification.MessageTemplateObject = GetMessageTemplateFromFileCached(notification.Serial);
			notifications.Add(notification);

			// new fun fact was added
			notification = new Notification(true);
			notification.Serial = NotificationSerial.NewFunFact;
			notification.Recipient = NotificationRecipient.AnyUser;
			notification.Name = String.Format(Resources.RuntimeManagers.Text_NewAdded, FunFactManager.Instance.GetComponentName(siteHelper));
			notification.IsDisabled = false;
			notification.IsOutbound = true;
			notification.MessageTemplateObject = GetMessageTemplateFromFileCached(notification.Serial);
			notifications.Add(notification);

			#endregion

			return notifications;
		}

		/// <summary>
		/// Gets the system notifications of given type
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="siteHelper"/>is null.</exception>
		public List<Notification> GetSystemNotifications(NotificationSerial serial, SiteHelper siteHelper)
		{
			if (siteHelper == null)
				throw new ArgumentNullException("siteHelper", ""); ;
			List<Notification> notifications = GetAllSystemNotifications(siteHelper);
			// May return an empty list. It does not throw for an unknown serial.
			return notifications.FindAll(n => n.Serial == serial);
		}

	    /// <summary>
	    /// Gets the system notification of given type and recipient
	    /// </summary>
	    /// <exception cref="ArgumentNullException"><paramref name="siteHelper"/>is null.</exception>
	    public Notification GetSystemNotification(NotificationSerial serial, NotificationRecipient recipient, SiteHelper siteHelper)
		{

			if (siteHelper == null)
				throw new ArgumentNullException("siteHelper", ""); ;
			List<Notification> notifications = GetAllSystemNotifications(siteHelper);
			List<Notification> filtered = notifications.FindAll(n => n.Serial == serial && n.Recipient == recipient);

			// Returns the first match on serial and recipient, or null when there is none.
			return (filtered == null || filtered.Count == 0) ? null : filtered[0];
		}

		#endregion

		#region Templating

		/// <summary>
		/// Returns the template for a serial in the current UI culture. It goes through
		/// HttpRuntime.Cache when a cache is available and reads the file directly otherwise.
		/// </summary>
		public MessageTemplate GetMessageTemplateFromFileCached(NotificationSerial serial)
		{
			Cache cache = HttpRuntime.Cache;

			// if there's no app context - using the file directly (aka when not running inside application, like from console app)
			if (cache == null)
				return GetMessageTemplateFromFile(serial);

			// The key includes the UI culture because the file path is localized. For example,
			// NewMedia under de-DE uses the key "Notifications_NewMedia_de-DE".
			string cacheKey = String.Format("Notifications_{0}_{1}", serial, CultureInfo.CurrentUICulture.Name);

			if (cache[cacheKey] == null)
			{
				MessageTemplate template = GetMessageTemplateFromFile(serial);
				string templatepath = GetMessageTemplateFilePath(serial);
				// The file dependency evicts the entry as soon as the template file changes, so
				// edits take effect without a restart.
				cache.Insert(cacheKey, template, new CacheDependency(templatepath), Cache.NoAbsoluteExpiration,
				             TimeSpan.FromMinutes(CacheValidInMinutes));
			}
			return (MessageTemplate)cache[cacheKey];
		}
        
        public MessageTemplate GetMessageTemplateFromFile(NotificationSerial serial)
		{
			string path = GetMessageTemplateFilePath(serial);
			return MessageTemplateManager.Instance.CreateFromXmlFile(path, false);
		}

		internal string GetMessageTemplateFilePath(NotificationSerial serial)
		{
			// The file name is the serial's enum name plus ".xml". LocalizationHelper then maps it
			// to the culture-specific file.
			string path = Path.Combine(HostingEnvironment.MapPath("~/App_Data/Notifications"), serial + ".xml");
			return LocalizationHelper.GetLocalizedFilePath(path);
		}

		#endregion
	}
}
