# Makes the example's static data files (little-endian; strings = ushort byte count + UTF-8):
#   python3 example/make_static_data.py example/app/res/StaticData
import struct, sys, os
out = sys.argv[1]
os.makedirs(out, exist_ok=True)
def u8(v): return struct.pack('<B', v)
def b(v): return u8(1 if v else 0)
def i16(v): return struct.pack('<h', v)
def u16(v): return struct.pack('<H', v)
def i32(v): return struct.pack('<i', v)
def u32(v): return struct.pack('<I', v)
def s(t): e = t.encode('utf-8'); return u16(len(e)) + e
def table(rows): return u16(len(rows)) + b''.join(rows)
def write(name, data): open(os.path.join(out, name), 'wb').write(data)

# iteminfo.bytes: type, kinds[3], name, intro, icon, atlas, sex, valid secs, cooldown tag, cooldown secs, new, hidden parts, genes
def item(t, k, name, intro, sex=0, matune=-1, exclude=(), genes=()):
    return (u16(t) + u16(k[0]) + u16(k[1]) + u16(k[2]) + s(name) + s(intro) + s('item_%d' % t) + s('ItemAtlas')
            + u8(sex) + i32(matune) + u16(0) + i32(0) + b(True)
            + u16(len(exclude)) + b''.join(u8(p) for p in exclude)
            + u16(len(genes)) + b''.join(u16(g) + i32(p1) + i32(p2) + s('') for g, p1, p2 in genes))
CLOTH, BADGE, FUNC, SOCIAL, OTHER = (1, 1), (1, 2), (2, 1), (2, 2), (2, 0)
write('iteminfo.bytes', table([
    item(10001, CLOTH + (0,), 'Short Hair', 'A neat short cut.', sex=1),
    item(10002, CLOTH + (0,), 'Long Hair', 'Long straight hair.', sex=2),
    item(10101, CLOTH + (2,), 'White T-Shirt', 'A plain white tee.'),
    item(10201, CLOTH + (4,), 'Blue Jeans', 'Classic blue jeans.'),
    item(10301, CLOTH + (14,), 'Sneakers', 'Light dance sneakers.'),
    item(10401, CLOTH + (16,), 'Party Suit', 'A one-piece party suit.', exclude=(2, 4)),
    item(20001, BADGE + (1,), 'Star Badge', 'A shiny star badge.'),
    item(30001, FUNC + (0,), 'Re-sign Card', 'Signs in for a missed day.'),
    item(30002, FUNC + (0,), 'Rename Card', 'Changes your name once.'),
    item(31005, FUNC + (0,), 'VIP Card (7 days)', 'Makes you a VIP for 7 days.'),
    item(31006, FUNC + (0,), 'VIP Card (30 days)', 'Makes you a VIP for 30 days.'),
    item(31007, FUNC + (0,), 'VIP Card (90 days)', 'Makes you a VIP for 90 days.'),
    item(31008, FUNC + (0,), 'VIP Card (365 days)', 'Makes you a VIP for a year.'),
    item(31010, FUNC + (0,), 'Dance Group Card', 'Founds a dance group.'),
    item(31012, OTHER + (0,), 'Group Resource A', 'Contributed to a dance group.'),
    item(31013, OTHER + (0,), 'Group Resource B', 'Contributed to a dance group.'),
    item(31014, OTHER + (0,), 'Group Resource C', 'Contributed to a dance group.'),
    item(31020, FUNC + (0,), 'Studio Licence', 'Opens a photo studio.'),
    item(32001, SOCIAL + (0,), 'Small Horn', 'Speaks to everyone on your line.'),
    item(32002, SOCIAL + (0,), 'Big Horn', 'Speaks to the whole world.'),
]))

# musicinfo.bytes: modes, then stages (scenes), then songs and their (song, mode, level, star) stages
modes = [(1, 'Taiko'), (2, 'Tradition'), (3, 'Osu'), (4, 'Rhythm'), (5, 'Heart Beat')]
scenes = [(1, 'Neon Stage'), (2, 'Beach Party')]
songs = [(1, 'First Step', 'The Examples', 'music_001', 95, 120),
         (2, 'Night Lights', 'Demo Band', 'music_002', 110, 128),
         (3, 'Summer Spin', 'Sample Crew', 'music_003', 100, 140)]
write('musicinfo.bytes',
      table([u8(i) + s(n) + s('mode_%d' % i) for i, n in modes])
      + table([u8(i) + s(n) + s('scene_%d' % i) for i, n in scenes])
      + table([u16(i) + s(n) + s(singer) + s(src) + s('song_%03d' % i) + s('SongAtlas') + i32(t) + i32(bpm) + b(True)
               for i, n, singer, src, t, bpm in songs])
      + table([u16(i) + u8(m) + u8(l) + u8(l) for i, *_ in songs for m, _ in modes for l in (1, 2, 3)]))

# achievement.bytes: id, class, series, name, level, title, detail, icon, handler, count, score, money, rewards, announce
write('achievement.bytes', table([
    u16(1) + u16(1) + u16(1) + s('First Dance') + u8(1) + u16(0) + s('Finish one dance.') + s('achieve_1')
    + u16(1) + u32(1) + u32(10) + u32(100) + table([u16(10101) + u16(1)]) + u8(0),
    u16(2) + u16(1) + u16(2) + s('Good Friend') + u8(1) + u16(0) + s('Make one friend.') + s('achieve_2')
    + u16(2) + u32(1) + u32(10) + u32(100) + table([]) + u8(0),
]))

# EffectInfo.bytes: effects, chat bubbles, room badges, horns, dance group badges, dance group effects
atlas_sprite = lambda n: s('RoomBadgeAtlas') + s(n)
write('EffectInfo.bytes',
      table([u16(1) + s('effect_star') + u16(0) + i32(0) + i32(0)])
      + table([u16(1) + s('ChatBubbleAtlas') + s('bubble_default') + i32(255) + i32(255) + i32(255) + i32(255)])
      + table([u16(1) + atlas_sprite('fore_1') + atlas_sprite('back_1') + atlas_sprite('text_1') + atlas_sprite('room_1')])
      + table([u8(1) + u16(32002) + s('horn_btn_1') + s('horn_effect_1'), u8(2) + u16(32002) + s('horn_btn_2') + s('horn_effect_2')])
      + table([u16(1) + s('Heart Badge') + s('tuanhui_1') + s('TuanhuiAtlas') + u16(1) + b''.join(i32(0) for _ in range(9)),
               u16(2) + s('Wing Badge') + s('tuanhui_2') + s('TuanhuiAtlas') + u16(1) + b''.join(i32(0) for _ in range(9))])
      + table([u16(1) + s('Glow') + s('tuanhui_effect_1') + s('TuanhuiAtlas') + b''.join(i32(0) for _ in range(9)),
               u16(2) + s('Spark') + s('tuanhui_effect_2') + s('TuanhuiAtlas') + b''.join(i32(p) for p in (20, 0, 0, 0, 0, 0, 0, 0, 0))]))

# LevExp.bytes: level, experience
write('LevExp.bytes', table([u16(l) + i32(100 * l * l) for l in range(1, 11)]))

# chatmotion.bytes: id, sprite, atlas
write('chatmotion.bytes', table([i16(i) + s('motion_%d' % i) + s('MotionAtlas') for i in (1, 2, 3)]))

# WeddingInfo.bytes: type, icon, wedding name, room name
write('WeddingInfo.bytes', table([u8(1) + s('wedding_1') + s('Garden Wedding') + s('Garden Hall'),
                                  u8(2) + s('wedding_2') + s('Beach Wedding') + s('Sea View Hall')]))

# PhotoStudioInfo.bytes: backgrounds, theme backgrounds, single actions, group actions, theme group actions, themes
write('PhotoStudioInfo.bytes',
      table([u32(1) + s('Park') + s('studio_bg_1') + u16(0) + u16(0)])
      + table([u32(1) + u8(1) + u32(1), u32(2) + u8(2) + u32(1), u32(3) + u8(3) + u32(1)])
      + table([u32(1) + s('Wave') + s('studio_wave')])
      + table([u32(1) + s('group_1_a') + s('group_1_b') + s('group_1_c') + s('group_1_d') + s('group_1') + s('StudioAtlas') + u16(0) + u16(0)])
      + table([u32(1) + u8(2) + u32(1)])
      + table([u8(t) + s(n) + u8(c) + u8(0) + u32(1) + u16(1) + u16(31020) + u16(1) + u32(3600) + b(True) + u16(31020) + u16(1) + u32(3600)
               for t, n, c in ((1, 'Single', 1), (2, 'Group', 4), (3, 'Lovers', 2))]))

# Amusement.bytes: scenes (id, icon, unity scene, name), then poses (id, name, boy and girl animations)
write('Amusement.bytes',
      table([i32(1) + s('amuse_1') + s('AmusementPark') + s('Amusement Park')])
      + table([i32(1) + s('Hug') + s('pose_hug_boy') + s('pose_hug_girl'), i32(2) + s('Wave') + s('pose_wave_boy') + s('pose_wave_girl')]))

# MagicLamp.bytes: lantern NPCs (id, name, sex, skin, 17 appearance items)
write('MagicLamp.bytes', table([u8(1) + s('Lamp Keeper') + u8(2) + u16(0)
                                + u16(10002) + u16(0) + u16(10101) + u16(0) + u16(10201) + b''.join(u16(0) for _ in range(9)) + u16(10301) + u16(0)]))

# CoupleIntumacy.bytes: intimacy levels (level, total intimacy, title)
write('CoupleIntumacy.bytes', table([u16(1) + u32(100) + s('Sweethearts'), u16(2) + u32(500) + s('Lovebirds'), u16(3) + u32(2000) + s('Soulmates')]))
