using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace BlockyHockey.Host
{
    // The free gift page and its notification, and the locker page (doors DOOR_1..DOOR_9, clicked by name).
    static partial class MainScene
    {
        const int LockerDoors = 9;

        static void BuildProgress()
        {
            Transform gift = PageContents(cPage.ePage.FREE_GIFT_SCREEN);
            gift.gameObject.AddComponent<cFreeGiftScreen>().m_GiftText = Label("GiftText", gift, "");

            cLocalNotificationFreeGift notification = Last<cFreeGiftManager>().gameObject.AddComponent<cLocalNotificationFreeGift>();
            notification.m_NotificationOptions = new[] { "Your free gift is ready!", "Free keys are waiting for you!", "Come back for your free gift!" };

            Transform locker = PageContents(cPage.ePage.LOCKER_SCREEN);
            cLockerScreen screen = locker.gameObject.AddComponent<cLockerScreen>();
            screen.m_Doors = new Button[LockerDoors];
            screen.m_Items = new cLockerItemColours[LockerDoors];
            for (int i = 0; i < LockerDoors; i++)
            {
                int door = i;
                Button button = Kit.UiButton("DOOR_" + (i + 1), locker, new Vector2(160f + (i % 3) * 160f, 760f - (i / 3) * 180f), new Vector2(140f, 160f));
                button.onClick.AddListener(() => screen.DoorPressed(door));
                screen.m_Doors[i] = button;
                GameObject item = Kit.Go("LockerItem", button.transform, false);
                Rend(item, "LockerItem");
                screen.m_Items[i] = item.AddComponent<cLockerItemColours>();
            }
            Engine.FindAll<cButton>().First(b => b.m_Button == cButton.eButton.LOCKER_SCREEN_ENTER).GetComponent<Button>().onClick.AddListener(screen.EnterLocker);
        }

        static Transform PageContents(cPage.ePage page)
        {
            return Engine.FindAll<cPage>().First(p => p.m_Page == page).m_Contents.transform;
        }
    }
}
