/*
 * Unit tests pin down the behaviour of the shared helpers in Common and of the model properties
 * that convert between raw platform values and typed forms. Each fact feeds fixed inputs to one
 * helper and checks the exact output, so a change to a conversion rule fails here first. The
 * covered helpers are timestamp conversion, enum descriptions, AES round trips, mask and name
 * parsing, request flattening and result wrapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PELVAVIO.TPLINK.SDK;
using PELVAVIO.TPLINK.SDK.Models.Request;
using PELVAVIO.TPLINK.SDK.Models.Request.Live;
using PELVAVIO.TPLINK.SDK.Models.Response.Live;
using Xunit;

namespace Sdk.Tests
{
    /// <summary>
    /// The rules in Common and in the models that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void ConvertToUtcDateTime_reads_13_digits_as_milliseconds_and_others_as_seconds()
        {
            // The ten-digit and thirteen-digit values below name this same instant, so the test
            // shows the digit count alone picks seconds or milliseconds: the extra 123 becomes
            // AddMilliseconds(123).
            var expected = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            Assert.Equal(expected, 1714979289L.ConvertToUtcDateTime());
            Assert.Equal(expected.AddMilliseconds(123), 1714979289123L.ConvertToUtcDateTime());
            // Converting back yields seconds, not milliseconds, so the round trip only holds for
            // whole-second instants.
            Assert.Equal(1714979289L, expected.ConvertToUnixTimestamp());
        }

        [Fact]
        public void GetDescription_gives_the_platform_name_of_a_device_type()
        {
            // Declared nullable so that the description lookup is exercised through a nullable
            // enum value as well as a plain one.
            DeviceTypeEnums? type = DeviceTypeEnums.AUDIODEVICE_SPEAKER;
            Assert.Equal("AUDIODEVICE.SPEAKER", type.GetDescription());
            Assert.Equal("VIDEO.SOLARPOWER", DeviceTypeEnums.VIDEO_SOLARPOWER.GetDescription());
            // A member without a Description falls back to its name.
            Assert.Equal("IMMEDIATE_TASK", TaskTypeEnums.IMMEDIATE_TASK.GetDescription());
        }

        [Fact]
        public void Aes_round_trip_restores_the_token_text_and_a_wrong_key_does_not()
        {
            // The key is sixteen characters long, and the JSON holds non-ASCII text, so the round
            // trip also checks that the text encoding is preserved.
            const string key = "0123456789abcdef";
            var json = "{\"accessToken\":\"令牌-1\",\"expireTime\":1}";
            var cipher = Common.AesEncrypt(json, key);
            Assert.NotEqual(json, cipher);
            Assert.Equal(json, Common.AesDecrypt(cipher, key));
            // A wrong key may either throw or return different text; SafeDecrypt turns a throw
            // into its message, so the inequality holds in both cases.
            Assert.NotEqual(json, SafeDecrypt(cipher, "fedcba9876543210"));
            // The same text encrypts differently each time, from its first block on.
            var again = Common.AesEncrypt(json, key);
            Assert.NotEqual(Convert.FromBase64String(cipher).Take(16), Convert.FromBase64String(again).Take(16));
            Assert.Equal(json, Common.AesDecrypt(again, key));
        }

        /// <summary>
        /// Returns the exception message instead of letting the failure escape the test.
        /// </summary>
        private static string SafeDecrypt(string cipher, string key)
        {
            try { return Common.AesDecrypt(cipher, key); } catch (Exception e) { return e.Message; }
        }

        [Fact]
        public void MsgContentTypeEnums_parses_names_ignoring_case_and_writes_them_back()
        {
            // "MovementDetected" maps to movementDetected, which shows that parsing ignores letter
            // case.
            var config = new MessagePushConfig { MsgContentType = new[] { "MovementDetected", "timing" } };
            Assert.Equal(new[] { AlarmMessageContentTypeEnums.movementDetected, AlarmMessageContentTypeEnums.timing }, config.MsgContentTypeEnums);

            config.MsgContentTypeEnums = new[] { AlarmMessageContentTypeEnums.areaIntruded };
            Assert.Equal(new[] { "areaIntruded" }, config.MsgContentType);
            // Assigning null to the enum view leaves the stored names untouched rather than
            // clearing them.
            config.MsgContentTypeEnums = null;
            Assert.Equal(new[] { "areaIntruded" }, config.MsgContentType);

            config.MsgContentType = null;
            // A null name array reads back as an empty enum list, not null.
            Assert.Empty(config.MsgContentTypeEnums);
            config.MsgContentType = new[] { "noSuchType" };
            // An unknown name makes the getter throw ArgumentException instead of being skipped.
            Assert.Throws<ArgumentException>(() => config.MsgContentTypeEnums);
        }

        [Fact]
        public void WeekDayList_splits_the_mask_into_its_days()
        {
            // The mask 10 has two bits set (2 and 8) and yields exactly two days, and 127 sets
            // seven bits and yields seven days.
            Assert.Equal(new List<LiveWeekDays> { LiveWeekDays.周一, LiveWeekDays.周三 }, new DeviceLiveDetailInfo { WeekDays = 10 }.WeekDayList);
            Assert.Equal(7, new DeviceLiveDetailInfo { WeekDays = 127 }.WeekDayList.Count);
            Assert.Empty(new DeviceLiveDetailInfo { WeekDays = 0 }.WeekDayList);
        }

        [Fact]
        public void Request_flattening_drops_nulls_and_query_strings_keep_the_order()
        {
            // Keys come out in camelCase, and unset properties such as the start date are left out
            // entirely.
            var edit = Common.ToDictionary(new TaskEditParam { TaskId = "t1", Volume = 30 });
            Assert.Equal("t1", edit["taskId"]);
            Assert.False(edit.ContainsKey("startDate"));
            Assert.Empty(Common.ToDictionary<object>(null));

            // Pairs follow the property declaration order and are joined after the given prefix; a
            // null object gives an empty string with no prefix.
            Assert.Equal("?projectId=p1&clientId=c1&fileName=a.wav", new { projectId = "p1", clientId = "c1", fileName = "a.wav" }.ToQueryString("?"));
            Assert.Equal("", Common.ToQueryString(null, "?"));
        }

        [Fact]
        public void SdkResult_success_follows_the_code_and_conversions_keep_code_message_and_fail_list()
        {
            var failList = new[] { new JObject { ["devName"] = "cam" } };
            // Without an explicit code the error result uses the general-error code, and FormatMsg
            // carries both the message and that code's name.
            var err = SdkResult<string>.ErrResult("boom", failList);
            Assert.False(err.IsSuccess);
            Assert.Contains("boom", err.FormatMsg);
            Assert.Contains(nameof(SdkResultCodeEnums.通用错误), err.FormatMsg);

            var converted = err.ConvertTo<int>();
            Assert.Equal(err.Error_code, converted.Error_code);
            Assert.Equal("boom", converted.Msg);
            // ConvertTo keeps the original fail list instance, not a copy.
            Assert.Same(failList, converted.FailList);

            Assert.True(SdkResult<object>.SuccessResult("ok").IsSuccess);
            // A negative error_code from JSON maps onto its named enum member, and any code other
            // than success leaves IsSuccess false.
            var parsed = Newtonsoft.Json.JsonConvert.DeserializeObject<SdkResult<string>>("{\"error_code\":-80409,\"msg\":\"m\",\"result\":\"r\"}");
            Assert.Equal(SdkResultCodeEnums.配置已存在, parsed.Error_code);
            Assert.False(parsed.IsSuccess);
        }
    }
}
