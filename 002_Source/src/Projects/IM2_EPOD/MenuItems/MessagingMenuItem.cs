/*
 * Summarises the message store in a subtitle and switches to an alert icon while unread messages
 * exist. Activate builds the status and then subscribes to MessagesHelper.MessagesChanged. Each
 * change and each Refresh rebuild the subtitle and call Update. DeActivate unsubscribes.
 */
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    internal class MessagingMenuItem : MenuItem
    {
        public MessagingMenuItem()
        {
            Title = Translator.Translate("Title", "Messaging");

            UnreadText = Translator.Translate("SubTitle_Unread", "Unread");
            MessageSingText = Translator.Translate("SubTitle_MessageSing", "Message");
            MessagePlurText = Translator.Translate("SubTitle_MessagePlur", "Messages");
        }

        private string _unreadText;
        private string _messageSingText;
        private string _messagePlurText;

        #region propterties

        /// <summary>
        /// The three texts are public and settable, so they can be replaced after construction.
        /// UpdateStatus reads them again on each call.
        /// </summary>
        public string UnreadText
        {
            get { return _unreadText; }
            set { _unreadText = value; }
        }

        public string MessageSingText
        {
            get { return _messageSingText; }
            set { _messageSingText = value; }
        }

        public string MessagePlurText
        {
            get { return _messagePlurText; }
            set { _messagePlurText = value; }
        }

        #endregion

        #region Overrides of MenuItem

        public override void Activate()
        {
            UpdateStatus();
            MessagesHelper.MessagesChanged += MessagesHelper_StatusChanged;
        }

        private void MessagesHelper_StatusChanged(MessagesChangedArgs args)
        {
            UpdateStatus();
            Update();
        }

        public override void DeActivate()
        {
            MessagesHelper.MessagesChanged -= MessagesHelper_StatusChanged;
        }

        #endregion

        #region Overrides of MenuItem

        public override void Refresh()
        {
            UpdateStatus();
            Update();
        }

        #endregion

        #region Methods

        /// <summary>
        /// With no messages, it shows the no-messages text and the plain icon. Otherwise the
        /// singular word is used only for exactly one message. For example, with the default texts,
        /// 1 message and 0 unread gives "1 Message - 0 Unread" and the plain icon, while 3 messages
        /// with 2 unread gives "3 Messages - 2 Unread" and the alert icon.
        /// </summary>
        public void UpdateStatus()
        {
            if (MessagesHelper.TotalMessages > 0)
            {
                string messageFormat = MessagePlurText;
                if (MessagesHelper.TotalMessages == 1)
                    messageFormat = MessageSingText;

				SubTitle = string.Format("{0} {1} - {2} {3}", MessagesHelper.TotalMessages, messageFormat, MessagesHelper.TotalUnreadMessages, UnreadText);

				if (MessagesHelper.TotalUnreadMessages > 0)
				{
					Icon = MenuIcons.MessagingAlert;
					return;
				}

                Icon = MenuIcons.Messaging;
            }
            else
            {
                SubTitle = Translator.Translate("SubTitle_NoMessages", "No Messages");
                Icon = MenuIcons.Messaging;
            }
        }

        #endregion
    }
}
