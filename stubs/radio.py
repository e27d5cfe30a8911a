#!/usr/bin/env python3
"""Stand-in for the radio, so that TALLERIO can read and write without the device.

It opens a pseudo-terminal, links its terminal at LINK (the first line of TALLERIO_DATA.ini points
the program there) and answers spComForm's protocol from a 16 KiB memory image kept in IMAGE, all
FF when new and saved after each END. With --silent it takes requests and answers none.

usage: radio.py IMAGE LINK [--silent]
"""
import os
import select
import sys
import tty

MEMORY_SIZE = 0x4000


def parse(buffer, memory):
    """Returns (bytes used, answer or None, whether to save); nothing is used while a request is
    still incomplete."""
    for word, answer in ((b"PROGRAM", b"\x51\x58\x06"), (b"END", None)):
        if buffer[0] == word[0] and word.startswith(buffer[:len(word)]):
            if len(buffer) < len(word):
                return 0, None, False
            return len(word), answer, word == b"END"
    if buffer[0] == 0x02:
        return 1, b"ISR447" + bytes(9) + b"\x06", False
    if buffer[0] == 0x52:
        if len(buffer) < 4:
            return 0, None, False
        address = buffer[1] << 8 | buffer[2]
        frame = bytes([0x57, buffer[1], buffer[2], 0x10]) + memory[address:address + 16]
        return 4, frame + bytes([sum(frame[1:]) & 0xFF, 0x06]), False
    if buffer[0] == 0x57:
        if len(buffer) < 22:
            return 0, None, False
        if sum(buffer[1:20]) & 0xFF != buffer[20]:
            return 22, None, False
        address = buffer[1] << 8 | buffer[2]
        memory[address:address + 16] = buffer[4:20]
        return 22, b"\x06", False
    return 1, None, False


def main():
    image_path, link = sys.argv[1], sys.argv[2]
    silent = "--silent" in sys.argv[3:]
    memory = bytearray(b"\xff" * MEMORY_SIZE)
    if os.path.exists(image_path):
        with open(image_path, "rb") as image:
            data = image.read(MEMORY_SIZE)
        memory[:len(data)] = data
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    buffer = b""
    while True:
        select.select([master], [], [])
        buffer += os.read(master, 4096)
        while buffer:
            used, answer, save = parse(buffer, memory)
            if used == 0:
                break
            buffer = buffer[used:]
            if save:
                with open(image_path, "wb") as image:
                    image.write(memory)
            if answer and not silent:
                os.write(master, answer)


if __name__ == "__main__":
    main()
