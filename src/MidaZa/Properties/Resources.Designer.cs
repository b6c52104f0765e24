namespace MidaZa.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MidaZa.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap add {
            get {
                object obj = ResourceManager.GetObject("add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap add_mp {
            get {
                object obj = ResourceManager.GetObject("add_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap advertisment {
            get {
                object obj = ResourceManager.GetObject("advertisment", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рекламный блок.
        /// </summary>
        internal static string Advertisment_Str {
            get {
                return ResourceManager.GetString("Advertisment_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнены все элементы блока.
        /// </summary>
        internal static string AllElemetsFill_Str {
            get {
                return ResourceManager.GetString("AllElemetsFill_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Атрибут &quot;{0}&quot; не найден.
        /// </summary>
        internal static string AttrNotFound_Str {
            get {
                return ResourceManager.GetString("AttrNotFound_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Регулирование нарезки по атрибуту в блоке&quot;
        ///Для нарезки по атрибуту &quot;{0}&quot; в блоке &quot;{1}&quot; требуется наличие защитного интервала от элемента &quot;{2}&quot; на время &quot;{3}&quot; до и после блока..
        /// </summary>
        internal static string AttrSeparationWarn_Str {
            get {
                return ResourceManager.GetString("AttrSeparationWarn_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавлен заголовок для атрибута &quot;{0}&quot;.
        /// </summary>
        internal static string AttrTittleWasAdded_Str {
            get {
                return ResourceManager.GetString("AttrTittleWasAdded_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Атрибут с именем &quot;{0}&quot; уже существует.
        /// </summary>
        internal static string AttrubuteWithSameNameAlreadyExist_Str {
            get {
                return ResourceManager.GetString("AttrubuteWithSameNameAlreadyExist_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap bill_filter {
            get {
                object obj = ResourceManager.GetObject("bill_filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок заполнен
        ///Расхождение в секундах: {0}.
        /// </summary>
        internal static string BlockFilled_Str {
            get {
                return ResourceManager.GetString("BlockFilled_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Достигнут порог переполнения блока
        ///Расхождение: {0}.
        /// </summary>
        internal static string BlockFilledWithOverflow_Str {
            get {
                return ResourceManager.GetString("BlockFilledWithOverflow_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнено: {0} sec.
        /// </summary>
        internal static string BlockLittleBitFilling_Str {
            get {
                return ResourceManager.GetString("BlockLittleBitFilling_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Декро тип {0} отсутствует в списке обработчиков блоков.
        /// </summary>
        internal static string BlockNotFoundInDictionaty_Str {
            get {
                return ResourceManager.GetString("BlockNotFoundInDictionaty_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип элемента {0} для заполнения не определен.
        /// </summary>
        internal static string BlockNotHandled_Str {
            get {
                return ResourceManager.GetString("BlockNotHandled_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок заполнен. 
        ///Расхождение в секундах: {0}. 
        ///Не достигнут необходимый порог переполнения для принудительного заполнения..
        /// </summary>
        internal static string BlockOverflow_Str {
            get {
                return ResourceManager.GetString("BlockOverflow_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Достигнут порог переполнения блока.
        ///Расхождение: {0}.
        /// </summary>
        internal static string BlockOverflow2_Str {
            get {
                return ResourceManager.GetString("BlockOverflow2_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Частично заполнен:
        ///Заполнено {0} секунд из {1}.
        /// </summary>
        internal static string BlockPartialFilled_Str {
            get {
                return ResourceManager.GetString("BlockPartialFilled_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно заполнить блок.
        ///Отсутствуют элементы декро рекламы для заполнения..
        /// </summary>
        internal static string CanNotBlockFilling_Str {
            get {
                return ResourceManager.GetString("CanNotBlockFilling_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элемент сетки {0} не найден в базе данных..
        /// </summary>
        internal static string CanNotFindScheduleInDb_Str {
            get {
                return ResourceManager.GetString("CanNotFindScheduleInDb_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось загрузить сетку {0}.
        /// </summary>
        internal static string CantLoadSchedule_Str {
            get {
                return ResourceManager.GetString("CantLoadSchedule_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap copy {
            get {
                object obj = ResourceManager.GetObject("copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ctrls_left {
            get {
                object obj = ResourceManager.GetObject("ctrls_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ctrls_right {
            get {
                object obj = ResourceManager.GetObject("ctrls_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущая сетка (файл {0}) идет на вывод в эфир в настоящее время. 
        ///Изменения не будут сохранены. 
        ///Сетка будет сохранена только как файл сетки.
        ///После окончания заполнения необходимо загрузить новый файл сетки для вывода в эфир..
        /// </summary>
        internal static string CurrentScheduleProcess_Str {
            get {
                return ResourceManager.GetString("CurrentScheduleProcess_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущий пакет сеток:.
        /// </summary>
        internal static string CurrentSchedulesList_Str {
            get {
                return ResourceManager.GetString("CurrentSchedulesList_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Смещение по дню.
        /// </summary>
        internal static string DayOffset_Str {
            get {
                return ResourceManager.GetString("DayOffset_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Смещение на соответствующий день недели, в сетке 1 это понедельник, 2 - вторник и т.д., максимальное значение 6, дина сетки не более 7 дней..
        /// </summary>
        internal static string DayOffsetDescription_Str {
            get {
                return ResourceManager.GetString("DayOffsetDescription_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимая реклама.
        /// </summary>
        internal static string MeltevanElemNeed_Str {
            get {
                return ResourceManager.GetString("MeltevanElemNeed_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элемент подбора рекламы для указанного блока не найден.
        ///Нет элементов, удовлетворяющих требованиям подбора..
        /// </summary>
        internal static string MeltevanElemNotFound_Str {
            get {
                return ResourceManager.GetString("MeltevanElemNotFound_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Декро автомат: трансфер: управление.
        /// </summary>
        internal static string MeltevanElemsTitle_Str {
            get {
                return ResourceManager.GetString("MeltevanElemsTitle_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указанной сетки не существует {0}.
        /// </summary>
        internal static string DefaultScheduleDoesNotExist_Str {
            get {
                return ResourceManager.GetString("DefaultScheduleDoesNotExist_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap delete_mp {
            get {
                object obj = ResourceManager.GetObject("delete_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить элемент {0}?.
        /// </summary>
        internal static string DeleteElement_Str {
            get {
                return ResourceManager.GetString("DeleteElement_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сброс настроек рекламы приводит к тому, что в эфир возможно попадет элемент, который должен был быть исключен в соответствии с текущими настройками рекламы. Продолжить?.
        /// </summary>
        internal static string DoRemoveSettings_Str {
            get {
                return ResourceManager.GetString("DoRemoveSettings_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Растягивается программа &quot;{0}&quot;.
        ///Растянуть?.
        /// </summary>
        internal static string DoTimeStretch_Str {
            get {
                return ResourceManager.GetString("DoTimeStretch_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap edit_mp {
            get {
                object obj = ResourceManager.GetObject("edit_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элемент с порядком нарезки {0} в блоке {1} уже существует. 
        ///Повторить?.
        /// </summary>
        internal static string ElemWithSameOrderExists_Str {
            get {
                return ResourceManager.GetString("ElemWithSameOrderExists_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует сетка с данными.
        /// </summary>
        internal static string EmptySchedule_Str {
            get {
                return ResourceManager.GetString("EmptySchedule_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string Error_Str {
            get {
                return ResourceManager.GetString("Error_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль для автоматического заполнения программных блоков в режиме &quot;реального времени&quot; роликами рекламы, акциями.
        /// </summary>
        internal static string ExtenderDescription_Str {
            get {
                return ResourceManager.GetString("ExtenderDescription_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автомат Декро.
        /// </summary>
        internal static string ExtenderName_Str {
            get {
                return ResourceManager.GetString("ExtenderName_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не заполнено имя файла вывода.
        /// </summary>
        internal static string FieldNameIsEmpty {
            get {
                return ResourceManager.GetString("FieldNameIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация.
        /// </summary>
        internal static string Information_Str {
            get {
                return ResourceManager.GetString("Information_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите атрибут.
        /// </summary>
        internal static string InputAttrubuteName_Str {
            get {
                return ResourceManager.GetString("InputAttrubuteName_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap issue {
            get {
                object obj = ResourceManager.GetObject("issue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Передачи.
        /// </summary>
        internal static string Issue_Str {
            get {
                return ResourceManager.GetString("Issue_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap jingle {
            get {
                object obj = ResourceManager.GetObject("jingle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заставки.
        /// </summary>
        internal static string Jingle_Str {
            get {
                return ResourceManager.GetString("Jingle_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при загрузке сетки {0}.
        /// </summary>
        internal static string LoadingScheduleError_Str {
            get {
                return ResourceManager.GetString("LoadingScheduleError_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минут.
        /// </summary>
        internal static string Minutes_Str {
            get {
                return ResourceManager.GetString("Minutes_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap music {
            get {
                object obj = ResourceManager.GetObject("music", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Музыка.
        /// </summary>
        internal static string Music_Str {
            get {
                return ResourceManager.GetString("Music_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не заполнен сетевой путь вывода выходного файла..
        ///Прервать заполнение?.
        /// </summary>
        internal static string NetworkIsEmpty {
            get {
                return ResourceManager.GetString("NetworkIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новый тип блока.
        /// </summary>
        internal static string NewMeltevanType_Str {
            get {
                return ResourceManager.GetString("NewMeltevanType_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap news {
            get {
                object obj = ResourceManager.GetObject("news", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новости.
        /// </summary>
        internal static string News_Str {
            get {
                return ResourceManager.GetString("News_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствуют элементы для растягивания.
        /// </summary>
        internal static string NoElemsToStretch_Str {
            get {
                return ResourceManager.GetString("NoElemsToStretch_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработан не блок.
        /// </summary>
        internal static string NonBlockProcessed_Str {
            get {
                return ResourceManager.GetString("NonBlockProcessed_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущий блок не обработан.
        /// </summary>
        internal static string NotHandleCurrentBlock_Str {
            get {
                return ResourceManager.GetString("NotHandleCurrentBlock_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимы.
        /// </summary>
        internal static string OnlyNecessary_Str {
            get {
                return ResourceManager.GetString("OnlyNecessary_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Порядок нарезки.
        /// </summary>
        internal static string OrderLabel_Str {
            get {
                return ResourceManager.GetString("OrderLabel_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пакет {0} уже существует.
        /// </summary>
        internal static string PackWithNameExists_Str {
            get {
                return ResourceManager.GetString("PackWithNameExists_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходима.
        /// </summary>
        internal static string Priority_Necessary_Str {
            get {
                return ResourceManager.GetString("Priority_Necessary_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходима без спотов.
        /// </summary>
        internal static string Priority_NecessaryWithoutSpots_Str {
            get {
                return ResourceManager.GetString("Priority_NecessaryWithoutSpots_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходима без спотов, необходима со спотами.
        /// </summary>
        internal static string Priority_NecessaryWithoutSpotsUnnecessaryWithSpots_Str {
            get {
                return ResourceManager.GetString("Priority_NecessaryWithoutSpotsUnnecessaryWithSpots_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходима со спотами.
        /// </summary>
        internal static string Priority_NecessaryWithSpots_Str {
            get {
                return ResourceManager.GetString("Priority_NecessaryWithSpots_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо — со спотами в группе.
        /// </summary>
        internal static string Priority_NecessaryWithSpotsInGroup_Str {
            get {
                return ResourceManager.GetString("Priority_NecessaryWithSpotsInGroup_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо — со спотами в группе, без спотов в блоке.
        /// </summary>
        internal static string Priority_NecessaryWithSpotsInGroupAndWithoutSpotsInBlock_Str {
            get {
                return ResourceManager.GetString("Priority_NecessaryWithSpotsInGroupAndWithoutSpotsInBlock_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не необходима.
        /// </summary>
        internal static string Priority_Unnecessary_Str {
            get {
                return ResourceManager.GetString("Priority_Unnecessary_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не необходима со спотами.
        /// </summary>
        internal static string Priority_UnnecessaryWithSpots_Str {
            get {
                return ResourceManager.GetString("Priority_UnnecessaryWithSpots_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не необходимо — со спотами в группе.
        /// </summary>
        internal static string Priority_UnnecessaryWithSpotsInGroup_Str {
            get {
                return ResourceManager.GetString("Priority_UnnecessaryWithSpotsInGroup_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработан.
        /// </summary>
        internal static string Processed_Str {
            get {
                return ResourceManager.GetString("Processed_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статистика обработки сетки {0}:.
        /// </summary>
        internal static string ProcessedStat1_Str {
            get {
                return ResourceManager.GetString("ProcessedStat1_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сетка {0} записана: {1}.
        /// </summary>
        internal static string ProcessedStat2_Str {
            get {
                return ResourceManager.GetString("ProcessedStat2_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap remove {
            get {
                object obj = ResourceManager.GetObject("remove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не сохраненные изменения в сетке {0} будут потеряны.
        ///Продолжить?.
        /// </summary>
        internal static string RollbackChanges_Str {
            get {
                return ResourceManager.GetString("RollbackChanges_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнение рекламы в сетку {0}.
        /// </summary>
        internal static string Schedule_Proc_Str {
            get {
                return ResourceManager.GetString("Schedule_Proc_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сетка {0}.
        /// </summary>
        internal static string Schedule_Str {
            get {
                return ResourceManager.GetString("Schedule_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указанной сетки не существует {0}.
        /// </summary>
        internal static string ScheduleDoesNotExist_Str {
            get {
                return ResourceManager.GetString("ScheduleDoesNotExist_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо отправить сетку {0}, для обработки..
        /// </summary>
        internal static string ScheduleNotProc_Str {
            get {
                return ResourceManager.GetString("ScheduleNotProc_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необработана.
        /// </summary>
        internal static string ScheduleNotProcessed_Str {
            get {
                return ResourceManager.GetString("ScheduleNotProcessed_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось загрузить список сеток для заполнения..
        /// </summary>
        internal static string SchedulePackManagerEmpty_Str {
            get {
                return ResourceManager.GetString("SchedulePackManagerEmpty_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнение сетки {0}.
        /// </summary>
        internal static string ScheduleProcess_Str {
            get {
                return ResourceManager.GetString("ScheduleProcess_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сетка {0} обработана, но не сохранена. Подтвердить отправку?.
        /// </summary>
        internal static string ScheduleProcessedButNotSaved_Str {
            get {
                return ResourceManager.GetString("ScheduleProcessedButNotSaved_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка завершена: сетка = {0}, результат = {1}.
        /// </summary>
        internal static string ScheduleProcessFinish_Str {
            get {
                return ResourceManager.GetString("ScheduleProcessFinish_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сетки:.
        /// </summary>
        internal static string Schedules_Str {
            get {
                return ResourceManager.GetString("Schedules_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сетки из выбранного пакета не существует..
        /// </summary>
        internal static string SchedulesInPacketNotExists_Str {
            get {
                return ResourceManager.GetString("SchedulesInPacketNotExists_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Список сеток:.
        /// </summary>
        internal static string SchedulesList_Str {
            get {
                return ResourceManager.GetString("SchedulesList_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Секунд.
        /// </summary>
        internal static string Seconds_Str {
            get {
                return ResourceManager.GetString("Seconds_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Случайный порядок.
        /// </summary>
        internal static string SelType_Random_Str {
            get {
                return ResourceManager.GetString("SelType_Random_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Очередь.
        /// </summary>
        internal static string SelType_Upper_Str {
            get {
                return ResourceManager.GetString("SelType_Upper_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рекламный.
        /// </summary>
        internal static string Str_Advertising {
            get {
                return ResourceManager.GetString("Str_Advertising", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок не обработан.
        /// </summary>
        internal static string Str_Block {
            get {
                return ResourceManager.GetString("Str_Block", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя типа декро блока не заполнено.
        /// </summary>
        internal static string Str_BlockTypeFieldIsEmpty {
            get {
                return ResourceManager.GetString("Str_BlockTypeFieldIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип уже существует &quot;{0}&quot;.
        /// </summary>
        internal static string Str_MeltevanTypeExists {
            get {
                return ResourceManager.GetString("Str_MeltevanTypeExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип не заполнен.
        /// </summary>
        internal static string Str_MeltevanTypeFieldIsEmpty {
            get {
                return ResourceManager.GetString("Str_MeltevanTypeFieldIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Музыкальный.
        /// </summary>
        internal static string Str_Music {
            get {
                return ResourceManager.GetString("Str_Music", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новостной.
        /// </summary>
        internal static string Str_News {
            get {
                return ResourceManager.GetString("Str_News", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Программный.
        /// </summary>
        internal static string Str_Program {
            get {
                return ResourceManager.GetString("Str_Program", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Удалить пакет &quot;{0}&quot;?&quot;.
        /// </summary>
        internal static string Str_RemovePacket {
            get {
                return ResourceManager.GetString("Str_RemovePacket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление.
        /// </summary>
        internal static string Str_RemoveTitle {
            get {
                return ResourceManager.GetString("Str_RemoveTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Растягивание блочных элементов в добавочном времени.
        /// </summary>
        internal static string StretchAllElements_Str {
            get {
                return ResourceManager.GetString("StretchAllElements_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минимальный размер блочного элемента, удовлетворяющего требованию атрибута &quot;Растянуто&quot;, не определен в сетке или программе. 
        ///Программа &quot;{0}&quot; не будет растянута..
        /// </summary>
        internal static string StretchMaxRealtimeElement_Str {
            get {
                return ResourceManager.GetString("StretchMaxRealtimeElement_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходим заголовок между атрибутами &quot;{0}&quot; и &quot;{1}&quot;..
        /// </summary>
        internal static string TitleSeparation_Str {
            get {
                return ResourceManager.GetString("TitleSeparation_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя изменить атрибут, созданный экстендером. 
        ///Создать новый?.
        /// </summary>
        internal static string TrafficAttributeCantModified_Str {
            get {
                return ResourceManager.GetString("TrafficAttributeCantModified_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось получить список папок с программами..
        /// </summary>
        internal static string UnableGetAvailSchedFolders_Str {
            get {
                return ResourceManager.GetString("UnableGetAvailSchedFolders_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось получить программу {0}.
        /// </summary>
        internal static string UnableGetSchedule_Str {
            get {
                return ResourceManager.GetString("UnableGetSchedule_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неналичие.
        /// </summary>
        internal static string UnnessNecess_Str {
            get {
                return ResourceManager.GetString("UnnessNecess_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить изменения?.
        /// </summary>
        internal static string UnSaveChange_Str {
            get {
                return ResourceManager.GetString("UnSaveChange_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на locale/help/{0}/112_automaticscheduleHandler.htm.
        /// </summary>
        internal static string url_AutomaticScheduleHandler_help {
            get {
                return ResourceManager.GetString("url_AutomaticScheduleHandler_help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на locale/help/{0}/111_decroeditor.htm.
        /// </summary>
        internal static string url_Braridor_help {
            get {
                return ResourceManager.GetString("url_Braridor_help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Атрибут &quot;{0}&quot; не определен в пользовательских атрибутах..
        /// </summary>
        internal static string UserAttrNotFound_Str {
            get {
                return ResourceManager.GetString("UserAttrNotFound_Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предупреждение.
        /// </summary>
        internal static string Warning_Str {
            get {
                return ResourceManager.GetString("Warning_Str", resourceCulture);
            }
        }
    }
}
