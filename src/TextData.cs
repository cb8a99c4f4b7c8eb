/*
 * Fills one shared lookup table with every piece of interface text, in English, Russian and
 * Ukrainian, and does no other work. Init is the only method, and it is a flat run of Add calls
 * grouped into regions: main menu, characters, achievements and the play menu. Every value is a
 * string literal; nothing is computed, formatted or read from elsewhere. Data starts empty when
 * the class loads, so code that reads it must run after Init has finished.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// These are localized UI strings. Each key is a %NAME% token plus _0 for English, _1 for Russian
/// or _2 for Ukrainian, so a new language needs a new suffix on every token.
/// </summary>
public class TextData
{
	/// <summary>
	/// The dictionary is static and never cleared here, so entries persist for the whole run.
	/// Reading a token with the indexer throws KeyNotFoundException when that token and suffix pair
	/// was never added, while TryGetValue returns false instead.
	/// </summary>
	public static Dictionary<string, string> Data = new Dictionary<string, string>();

    /// <summary>
    /// Every entry uses Dictionary.Add, which throws ArgumentException on a key already present. A
    /// second call to Init fails on its first entry, and a duplicated token inside Init fails the
    /// same way.
    /// </summary>
    public static void Init()
    {
        #region menu/main
        // These are the main menu texts. The three lines of each token keep the order English,
        // Russian, Ukrainian.
        Data.Add("%CAMPAIGN%_0", "Campaign");
        // The Cyrillic literals rely on this file staying in an encoding the compiler reads
        // correctly, such as UTF-8.
        Data.Add("%CAMPAIGN%_1", "Кампания");
        // A Ukrainian lookup has to use the exact key "%CAMPAIGN%_2". The default string comparer
        // is case-sensitive and ordinal, so "%campaign%_2" or "%CAMPAIGN% _2" finds nothing.
        Data.Add("%CAMPAIGN%_2", "Кампанiя");

        // Values are stored exactly as written, including any spaces inside the quotes. The
        // Dictionary does no trimming, so whitespace in a literal reaches whatever displays it.
        Data.Add("%SURVIVAL%_0", "Survival");
        Data.Add("%SURVIVAL%_1", "Выживание");
        Data.Add("%SURVIVAL%_2", " Виживання");

        // Texts 1 and 2 read as the words before and after a distance in meters.
        Data.Add("%SURVIVALPOPUPTEXT1%_0", "You survived the");
        // Word order differs by language. English wraps the distance as "You survived the" …
        // "meters trial", while Russian uses "Пережил" … "метров". A wording change therefore has
        // to be made to both halves of a language together.
        Data.Add("%SURVIVALPOPUPTEXT1%_1", "Пережил");
        Data.Add("%SURVIVALPOPUPTEXT1%_2", "Пережив");

        Data.Add("%SURVIVALPOPUPTEXT2%_0", "meters trial");
        Data.Add("%SURVIVALPOPUPTEXT2%_1", "метров");
        Data.Add("%SURVIVALPOPUPTEXT2%_2", "метрiв");

        // The three strings need not be literal translations. Russian and Ukrainian drop the "to
        // unlock" clause and keep only the instruction to finish the first location.
        Data.Add("%SURVIVALLOCK%_0", "To unlock finish first location");
        Data.Add("%SURVIVALLOCK%_1", "Пройдите первую локацию");
        Data.Add("%SURVIVALLOCK%_2", "Пройдiть першу локацiю");

        // Each main menu token is independent. Adding a label means three new Add calls with a new
        // %NAME% and the suffixes _0, _1 and _2.
        Data.Add("%HALLOFFAME%_0", "Hall of fame");
        Data.Add("%HALLOFFAME%_1", "Зал славы");
        Data.Add("%HALLOFFAME%_2", "Зала слави");

        Data.Add("%ACHIEVEMENTS%_0", "Achievements");
        Data.Add("%ACHIEVEMENTS%_1", "Достижения");
        Data.Add("%ACHIEVEMENTS%_2", "Досягнення");

        // A token name need not match its visible text, since %RETIRE% holds the Dungeon label.
        Data.Add("%RETIRE%_0", "Dungeon");
        // The same text, "Темница", could be reached under any token name. Only the key string
        // links a caller to this value.
        Data.Add("%RETIRE%_1", "Темница");
        Data.Add("%RETIRE%_2", " Темниця ");

        // %POPUP_KEY%, %KEY_SHARE% and %JAIL_LOCKED% all describe collecting key parts to open the
        // dungeon. They are separate entries, though, so rewording one does not update the others.
        Data.Add("%POPUP_KEY%_0", "Whoo-hoo! It's yours now!");
        Data.Add("%POPUP_KEY%_1", "Теперь это твое, загребай!");
        Data.Add("%POPUP_KEY%_2", " Тепер це твоє, загрiбай!");

        Data.Add("%KEY_SHARE%_0", "Key part");
        Data.Add("%KEY_SHARE%_1", "Часть ключа");
        Data.Add("%KEY_SHARE%_2", "Частина ключа");

        Data.Add("%JAIL_LOCKED%_0", "To unlock collect all parts of key");
        Data.Add("%JAIL_LOCKED%_1", "Собери все части ключа");
        Data.Add("%JAIL_LOCKED%_2", " Збери всi частини ключа");

        // The Russian and Ukrainian exit prompts are looser than the English one. Matching meaning
        // across languages is a matter of the text alone, and no code checks it.
        Data.Add("%EXIT_GAME%_0", "What's up dude? Wanna leave me?");
        Data.Add("%EXIT_GAME%_1", "И это все? Между нами все кончено?!");
        Data.Add("%EXIT_GAME%_2", " І це все? Мiж нами все скiнчено?!");

        #endregion

        #region characters
        //char 1
        Data.Add("%CHAR1_NAME%_0", "Monkey \"Gioconda\"");
        // The Russian and Ukrainian values are identical here. Both entries are still needed,
        // because the keys differ by suffix and a missing _2 key would not fall back to _1.
        Data.Add("%CHAR1_NAME%_1", "Макака \"Джаконда\"");
        Data.Add("%CHAR1_NAME%_2", "Макака \"Джаконда\"");

        // Each \n\n breaks a description into three paragraphs: crimes, penalty and dungeon alias.
        Data.Add("%CHAR1_DESCRIPTION%_0", "Crimes: boozing, squander, immorality and pediculosis; King’s bander\n\nPenalty: cut ears\n\nDungeon alias: Ragtag");
        // All three languages keep the \n\n separators in the same places, so each description
        // splits into the same three paragraphs whatever the language.
        Data.Add("%CHAR1_DESCRIPTION%_1", "Осуждена: за расточительство, вшивость, безнравственность и пьянку – соучастница Короля\n\nНаказание: карнаушить\n\nТюремный статус: Шушара");
        Data.Add("%CHAR1_DESCRIPTION%_2", "Засуджена: за марнотратство, вошивiсть, аморальнiсть i п'янку - спiвучасниця Короля\n\nПокарання: карнаушiть\n\nТюремний статус: Шушара");
        //char 2
        Data.Add("%CHAR2_NAME%_0", "Blind Monk \"Old Fox\"");
        // Names keep their escaped inner quotes, so the quotation marks are part of the displayed
        // text.
        Data.Add("%CHAR2_NAME%_1", "Слепой Монах \"Жулик\"");
        Data.Add("%CHAR2_NAME%_2", " Слiпий Монах \"Шахрай\"");

        // The "…" and "’" in this line are single non-ASCII characters, not three dots or an ASCII
        // apostrophe. The English strings therefore depend on the file encoding too.
        Data.Add("%CHAR2_DESCRIPTION%_0", "Crimes: boozing, rip-off and heresy\n\nPenalty: strike blind… no, it’s better to make a bonfire\n\nDungeon alias: Balander");
        Data.Add("%CHAR2_DESCRIPTION%_1", "Осужден: за пьянство, воровство и ересь\n\nНаказание: ослепить… нет, сжечь на костре\n\nТюремный статус: Баландер");
        Data.Add("%CHAR2_DESCRIPTION%_2", "Засуджений: за пияцтво, злодiйство i брехню\n\nПокарання: заслiпити… нi, спалити на багаттi\n\nТюремний статус: Баландер");
        #endregion

        #region achievements
        // Each achievement An has four tokens: NAME, DESCRIPTION, POPUP and SHARE, with n starting
        // at 0.
        Data.Add("%A0_NAME%_0", "Rookie");
        // Achievement tokens put the index inside the percent signs and the language after them.
        // For example, achievement 0 in Russian is "%A0_NAME%_1".
        Data.Add("%A0_NAME%_1", "Молокосос");
        Data.Add("%A0_NAME%_2", "Молокосос");

        // These strings only describe the goal. TextData holds nothing but text, so editing a
        // number here changes no game rule.
        Data.Add("%A0_DESCRIPTION%_0", "Pass first 5 levels");
        // A0 is the only achievement that counts levels. The later ones count traps, meters,
        // escapes, wall hits, launches, drownings and locations passed.
        Data.Add("%A0_DESCRIPTION%_1", "Пройти первые 5 уровней");
        Data.Add("%A0_DESCRIPTION%_2", "Пройти першi 5 рiвнiв");

        // POPUP lines restate DESCRIPTION in the past tense, so "Pass first 5 levels" becomes
        // "Passed first 5 levels".
        Data.Add("%A0_POPUP%_0", "Passed first 5 levels");
        Data.Add("%A0_POPUP%_1", "Пройдено первые 5 уровней");
        Data.Add("%A0_POPUP%_2", "5 перших рiвнiв пройдено");

        // SHARE lines are full sentences written in the first person, unlike the short NAME and
        // POPUP labels, so they can be much longer.
        Data.Add("%A0_SHARE%_0", "Whew... I’ve just passed first 5 levels! However, the adventure just begins!");
        Data.Add("%A0_SHARE%_1", "Я только что прошел 5 первых уровней. И приключения только начинаются");
        Data.Add("%A0_SHARE%_2", "Я щойно пройшов 5 перших рiвнiв. І пригоди тiльки починаються");
        //2
        Data.Add("%A1_NAME%_0", "Crocodiles-Tamer");
        // The //n labels count from 1 while the key index counts from 0. The block under //2
        // therefore holds A1, and the block under //10 holds A9.
        Data.Add("%A1_NAME%_1", "Укротитель крокодилов");
        Data.Add("%A1_NAME%_2", " Приборкувач крокодилiв ");

        // The count 50 appears in both DESCRIPTION and POPUP as plain text. Changing the target
        // means editing all six lines to keep them in agreement.
        Data.Add("%A1_DESCRIPTION%_0", "Deactivate 50 traps");
        Data.Add("%A1_DESCRIPTION%_1", "Обезвредить 50 капканов");
        Data.Add("%A1_DESCRIPTION%_2", " Знешкодити 50 капканiв");

        Data.Add("%A1_POPUP%_0", "Deactivated 50 traps");
        Data.Add("%A1_POPUP%_1", "Обезврежено 50 капканов");
        Data.Add("%A1_POPUP%_2", "50 капканiв знешкоджено");

        Data.Add("%A1_SHARE%_0", "Whoo-hoo! 50 traps are deactivated. Next step - conquering the world!");
        Data.Add("%A1_SHARE%_1", "Ура! 50 капканов обезврежены. Дальше – завоевание мира!");
        Data.Add("%A1_SHARE%_2", "Ура! 50 капканiв знешкодженi. Далi - завоювання свiту!");
        //3
        Data.Add("%A2_NAME%_0", "Marathon Runner");
        Data.Add("%A2_NAME%_1", "Марафонец");
        Data.Add("%A2_NAME%_2", "Марафонець");

        // A2 counts meters, the same unit the survival popup uses. The two are independent
        // strings, and neither is built from the other.
        Data.Add("%A2_DESCRIPTION%_0", "Run 1000 meters");
        Data.Add("%A2_DESCRIPTION%_1", "Пробежать 1000 метров");
        Data.Add("%A2_DESCRIPTION%_2", "Пробiгти 1000 метрiв");

        Data.Add("%A2_POPUP%_0", "Ran 1000 meters");
        Data.Add("%A2_POPUP%_1", "Пробежал 1000 метров");
        Data.Add("%A2_POPUP%_2", "Пробiг 1000 метрiв");

        Data.Add("%A2_SHARE%_0", "Oh God, I finally did it! Ran 1000 meters and stayed alive!");
        Data.Add("%A2_SHARE%_1", " Неужели, я наконец-то сделал это! Пробежал 1000 метров и остался жив!");
        Data.Add("%A2_SHARE%_2", " Невже, я нарештi зробив це! Пробiг 1000 метрiв i залишився живий!");
        //4
        Data.Add("%A3_NAME%_0", "Lucky guy");
        Data.Add("%A3_NAME%_1", "Везунчик");
        Data.Add("%A3_NAME%_2", "Везунчик");

        // The Russian and Ukrainian descriptions move "5 раз" to the end, after the clause about
        // the crowd, unlike the English order.
        Data.Add("%A3_DESCRIPTION%_0", "Run from the crowd being just a step from it 5 times");
        Data.Add("%A3_DESCRIPTION%_1", "Убежать от толпы, будучи в шаге от нее, 5 раз");
        Data.Add("%A3_DESCRIPTION%_2", " Втекти вiд натовпу, будучи в кроцi вiд нього, 5 разiв ");

        Data.Add("%A3_POPUP%_0", "Ran from the crowd being just a step from it 5 times");
        Data.Add("%A3_POPUP%_1", "Убежал от толпы, будучи в шаге от нее, 5 раз");
        Data.Add("%A3_POPUP%_2", " Втiк вiд натовпу, будучи в кроцi вiд нього, 5 разiв ");

        Data.Add("%A3_SHARE%_0", "I’ve ran from the crazy crowd hunting me being just a step from it 5 times!  Whoa! That was close!");
        Data.Add("%A3_SHARE%_1", "Убежал от разъяренной толпы, будучи в шаге от нее, 5 раз. Фух! Они были так близко!");
        Data.Add("%A3_SHARE%_2", "Втiк вiд розлюченого натовпу, будучи в кроцi вiд нього, 5 разiв. Фух! Вони були так близько!");
        //5
        Data.Add("%A4_NAME%_0", "Crash Test Passed");
        // Russian and Ukrainian reuse the loanword "Краш-тест" with the same spelling, so the two
        // values match.
        Data.Add("%A4_NAME%_1", "Краш-тест");
        Data.Add("%A4_NAME%_2", "Краш-тест");

        Data.Add("%A4_DESCRIPTION%_0", "Hit the wall 50 times");
        Data.Add("%A4_DESCRIPTION%_1", "Удариться о стену 50 раз");
        Data.Add("%A4_DESCRIPTION%_2", " Вдаритися об стiну 50 разiв");

        // This is a case where the past-tense rule gives text identical to DESCRIPTION: "Hit" is
        // the same in both tenses, so both English values read "Hit the wall 50 times".
        Data.Add("%A4_POPUP%_0", "Hit the wall 50 times");
        Data.Add("%A4_POPUP%_1", "Ударился о стену 50 раз");
        Data.Add("%A4_POPUP%_2", "Вдарився об стiну 50 разiв");

        Data.Add("%A4_SHARE%_0", "Seems like I’ve just passed the crash test! Hit the wall 50 times! No worries, I am still fine.");
        Data.Add("%A4_SHARE%_1", "Кажется, я только что прошел краш-тест! Ударился об стену 50 раз! Ничего страшного, со мной все в порядке.");
        Data.Add("%A4_SHARE%_2", " Здається, я щойно пройшов краш-тест! Вдарився об стiну 50 разiв! Нiчого страшного, зi мною все гаразд.");
        //6
        Data.Add("%A5_NAME%_0", "Brave Pilot");
        Data.Add("%A5_NAME%_1", "Пилот");
        Data.Add("%A5_NAME%_2", "Пiлот");

        // The goal here is a single event, "1 time". It is still phrased as a count so that it
        // follows the pattern of the other achievement descriptions.
        Data.Add("%A5_DESCRIPTION%_0", "Launch to the sky 1 time");
        Data.Add("%A5_DESCRIPTION%_1", "Запустить высоко в небо 1 раз");
        Data.Add("%A5_DESCRIPTION%_2", " Запустити високо в небо 1 раз");

        Data.Add("%A5_POPUP%_0", "Launched to the sky 1 time");
        Data.Add("%A5_POPUP%_1", "Запустил высоко в небо 1 раз");
        Data.Add("%A5_POPUP%_2", "Запустив високо в небо 1 раз");

        Data.Add("%A5_SHARE%_0", "---");
        Data.Add("%A5_SHARE%_1", "---");

        //7
        Data.Add("%A6_NAME%_0", "Scout-man");
        Data.Add("%A6_NAME%_1", "Дозорный");
        Data.Add("%A6_NAME%_2", " Дозорний ");

        // "Pass first location" is the same goal that %SURVIVALLOCK% names. Changing the wording
        // of one leaves the other untouched.
        Data.Add("%A6_DESCRIPTION%_0", "Pass first location");
        Data.Add("%A6_DESCRIPTION%_1", "Пройти первую локацию");
        Data.Add("%A6_DESCRIPTION%_2", "Пройти першу локацiю");

        Data.Add("%A6_POPUP%_0", "Passed first location");
        Data.Add("%A6_POPUP%_1", "Первая локация пройдена");
        Data.Add("%A6_POPUP%_2", "Першу локацiю пройдено");

        Data.Add("%A6_SHARE%_0", "Hurray! Hurray! Hurray! First location is passed! I am the cha-a-a-a-mpion! Wanna catch me up?");
        Data.Add("%A6_SHARE%_1", "Ура! Ура! Ура! Первая локация пройдена! Я чемпио-о-о-он! Хочешь поймать меня?");
        Data.Add("%A6_SHARE%_2", " Ура! Ура! Ура! Перша локацiя пройдена! Я чемпiо-о-о-он! Хочеш спiймати мене?");

        //8
        Data.Add("%A7_NAME%_0", "Scuba-diver");
        Data.Add("%A7_NAME%_1", "Аквалангист");
        Data.Add("%A7_NAME%_2", "Аквалангiст");

        // The Russian and Ukrainian values for A7 mean drowning, and A8 repeats that theme with
        // acid. Translators should follow those meanings, not the English spelling.
        Data.Add("%A7_DESCRIPTION%_0", "Draw 100 times");
        Data.Add("%A7_DESCRIPTION%_1", "Утонуть 100 раз");
        Data.Add("%A7_DESCRIPTION%_2", " Потонути 100 разiв");

        Data.Add("%A7_POPUP%_0", "Drawn 100 times");
        Data.Add("%A7_POPUP%_1", "Утонул 100 раз");
        Data.Add("%A7_POPUP%_2", "Потонув 100 разiв");

        Data.Add("%A7_SHARE%_0", "Drawn 100 times. Prepare your aqualung. It’s going to be fun!");
        Data.Add("%A7_SHARE%_1", "Утонул 100 раз. Подготовь свой акваланг. Будет весело!");
        Data.Add("%A7_SHARE%_2", "Потонув 100 разiв. Пiдготуй свiй акваланг. Буде весело!");

        //9
        Data.Add("%A8_NAME%_0", "Radiation?!");
        Data.Add("%A8_NAME%_1", "Радиация");
        Data.Add("%A8_NAME%_2", "Радиацiя");

        Data.Add("%A8_DESCRIPTION%_0", "Draw in the acid 100 times");
        Data.Add("%A8_DESCRIPTION%_1", "Утонуть в кислоте 100 раз");
        Data.Add("%A8_DESCRIPTION%_2", " Потонути в кислотi 100 разiв");

        Data.Add("%A8_POPUP%_0", "Drawn in the acid 100 times");
        Data.Add("%A8_POPUP%_1", "Утонул в кислоте 100 раз");
        Data.Add("%A8_POPUP%_2", " Потонув в кислотi 100 разiв");

        Data.Add("%A8_SHARE%_0", "Searching for extreme? Here it is!  I’ve just drawn in the acid 100 times. Hmm, what’s next?");
        Data.Add("%A8_SHARE%_1", "Хочешь екстрима? Он здесь! Я только что утонул в кислоте 100 раз");
        Data.Add("%A8_SHARE%_2", " Хочеш екстрiму? Вiн тут! Я щойно потонув в кислотi 100 разiв");

        //10
        Data.Add("%A9_NAME%_0", "Bell-ringer");
        // A9 is the highest achievement index, so this region defines ten achievements, A0 to A9,
        // each under the NAME, DESCRIPTION, POPUP and SHARE pattern.
        Data.Add("%A9_NAME%_1", "Звонарь");
        Data.Add("%A9_NAME%_2", "Звонар");

        Data.Add("%A9_DESCRIPTION%_0", "Pass second location");
        Data.Add("%A9_DESCRIPTION%_1", "Пройти вторую локацию");
        Data.Add("%A9_DESCRIPTION%_2", "Пройти другу локацию");

        Data.Add("%A9_POPUP%_0", "Passed second location");
        Data.Add("%A9_POPUP%_1", "Вторая локация пройдена");
        Data.Add("%A9_POPUP%_2", " Другу локацию пройдено");

        // At over a hundred characters, this is among the longest single-line values. Its length
        // matters only to whatever displays or sends it, since the dictionary places no limit.
        Data.Add("%A9_SHARE%_0", "Ha! I’ve just passed second location! Bet, you are still far from me! Wanna catch me up, he-he?");
        Data.Add("%A9_SHARE%_1", "Ха! Я только что прошел вторую локацiю! Бьюсь об заклад, ты все еще далеко от меня! Хочешь догнати меня, хе-хе?");
        Data.Add("%A9_SHARE%_2", " Ха! Я щойно пройшов другу локацiю! Б'юся об заклад, ти все ще далеко вiд мене! Хочеш догнатi мене, хе-хе?");
        #endregion

        #region playmenu

        // There are five pause titles, PAUSE0 to PAUSE4. A sixth needs the next index with all
        // three language lines.
        Data.Add("%PAUSE0%_0", "Pause");
        // The pause titles differ only by the digit in the token. A caller can therefore reach one
        // by building the key from an index, such as "%PAUSE" + 3 + "%_0" for "Calm down".
        Data.Add("%PAUSE0%_1", "Пауза");
        Data.Add("%PAUSE0%_2", "Пауза");

        Data.Add("%PAUSE1%_0", "Coffee break");
        Data.Add("%PAUSE1%_1", "Кофе брейк");
        Data.Add("%PAUSE1%_2", "Кава брейк");

        Data.Add("%PAUSE2%_0", "Chill out");
        Data.Add("%PAUSE2%_1", "Остынь");
        Data.Add("%PAUSE2%_2", "Охолонь");

        Data.Add("%PAUSE3%_0", "Calm down");
        Data.Add("%PAUSE3%_1", "Расслабься");
        Data.Add("%PAUSE3%_2", " Розслабся");

        // PAUSE4 is the highest index. A key built with the digit 5 or above would be missing and
        // would throw KeyNotFoundException on an indexer read.
        Data.Add("%PAUSE4%_0", "Why so serious?");
        Data.Add("%PAUSE4%_1", "Почему такой серьозный?");
        Data.Add("%PAUSE4%_2", " Чому такий серьозний?");

        #endregion
    }
}
